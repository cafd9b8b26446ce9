/*
 * Reacts to named animation events from the lift and floor-box animators, using the lift handler's
 * task-done state to pick the next step. When the doors finish closing, it either ends the lift
 * run or asks the lift to move. When they finish opening, it fades the paramedic stretcher in, or,
 * once the task is done, hides the floor box and fades the stretcher out. The floor-box pop event
 * stops the stretcher animator and makes the box and its text opaque again.
 */
using UnityEngine;
using TMPro;

public class AnimationObserver : MonoBehaviour {
    [SerializeField]
    private MasterLiftPatientSpawnerHandler masterLiftPatientSpawnerHandler;

    [Header ("Lift")]
    [SerializeField]
    private FloorLiftHandler floorLiftHandler;
    [SerializeField]
    private GameObject lift;
    [SerializeField]
    private Sprite liftDoorCloseSprite;
    [SerializeField]
    private Sprite liftDoorOpenSprite;

    [Header ("Floor Box")]
    [SerializeField]
    private Animator paramedicStretcherAnimator;
    [SerializeField]
    private GameObject floorBox;
    [SerializeField]
    private TextMeshProUGUI floorText;

	// Use this for initialization
	void Start () {}

    // Update is called once per frame
    void Update () {}

    /// <summary>
    /// Messages are matched by exact, case-sensitive string, and any other message is ignored.
    /// </summary>
    public void AlertObservers (string message) {
        if (message.Equals ("LiftCloseDone")) {
            // Every door branch turns the lift animator off and then sets the matching still door
            // sprite.
            lift.GetComponent<Animator> ().enabled = false;
            lift.GetComponent<SpriteRenderer> ().sprite = liftDoorCloseSprite;

            if (floorLiftHandler.GetLiftTaskDone ()) {
                floorLiftHandler.TurnOffLiftMenuAfterTaskDone ();
                floorLiftHandler.ResetLiftPositionToInitial ();
                // The re-skin animation on this same object is switched off only when the run ends
                // here.
                GetComponent<LiftReSkinAnimation> ().enabled = false;
            } else if (!floorLiftHandler.GetLiftTaskDone ()) {
                floorLiftHandler.CallMoveLift ();
            }
        } else if (message.Equals ("LiftOpenDone")) {
            if (!floorLiftHandler.GetLiftTaskDone ()) {
                lift.GetComponent<Animator> ().enabled = false;
                lift.GetComponent<SpriteRenderer> ().sprite = liftDoorOpenSprite;
                masterLiftPatientSpawnerHandler.ParamedicStretcherFadeIn ();
            } else if (floorLiftHandler.GetLiftTaskDone ()) {
                lift.GetComponent<Animator> ().enabled = false;
                lift.GetComponent<SpriteRenderer> ().sprite = liftDoorOpenSprite;
                // Alpha 0 hides the floor box and its text until PopFloorBoxPopDone sets alpha
                // back to 1.
                floorBox.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                floorText.color = new Color(0, 0, 0, 0);
                masterLiftPatientSpawnerHandler.ParamedicStretcherFadeOut ();
            }
        } else if (message.Equals ("PopFloorBoxPopDone")) {
            paramedicStretcherAnimator.enabled = false;
            floorBox.GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
            floorText.color = new Color(0, 0, 0, 1);
        }
    }
}
