/*
 * Holds a public finish flag and hides the hire-staff animation object when asked.
 */
using UnityEngine;

public class HireStaffAnimationController : MonoBehaviour {
    public bool animationIsFinished;

    [SerializeField] private GameObject hireStaffAnimation;

    public void ResetAnimationGO () {
        hireStaffAnimation.SetActive (false);
    }
}
