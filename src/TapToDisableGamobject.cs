/*
 * Closes the staff-obtained display on a mouse or tap release, but only after animationIsFinished
 * is set. It then plays the cancel sound, resets the animation and clears the flag for the next
 * hire.
 */
using UnityEngine;

public class TapToDisableGamobject : MonoBehaviour {
    [SerializeField]
    private HireStaffAnimationController staffAnimationController;
    [SerializeField]
    private SoundManager soundManager;

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonUp (0) && staffAnimationController.animationIsFinished) {
            soundManager.PlayCancelMenuSFX ();
            staffAnimationController.ResetAnimationGO ();
            gameObject.SetActive (false);
            staffAnimationController.animationIsFinished = false;
        }
    }

    public void EnableClosingStaffObtainedCanvas () {
        staffAnimationController.animationIsFinished = true;
    }
}
