/*
 * Moves a lift up from its start position by the selected floor, opens it and flags the move until
 * the menu is turned off.
 */
using UnityEngine;

public class FloorLiftHandler : MonoBehaviour {
    [SerializeField] private GameObject lift;
    [SerializeField] private GameObject liftMenu;
    [SerializeField] private Vector3 liftInitialPosition;

    private bool liftTaskDone;

    public bool GetLiftTaskDone () {
        return liftTaskDone;
    }

    public void TurnOffLiftMenuAfterTaskDone () {
        liftMenu.SetActive (false);
        liftTaskDone = false;
    }

    public void ResetLiftPositionToInitial () {
        lift.transform.position = liftInitialPosition;
    }

    //Move the lift to the selected floor and open its doors
    public void CallMoveLift () {
        // Height is the start y plus floor × _newFloorYOffset; floor 0 leaves the lift at its
        // start height.
        lift.transform.position = new Vector3 (liftInitialPosition.x, liftInitialPosition.y + FloorDataHandler.currentFloorSelected * ConstVariable._newFloorYOffset, liftInitialPosition.z);
        liftTaskDone = true;
        lift.GetComponent<Animator> ().enabled = true;
        lift.GetComponent<Animator> ().SetTrigger ("Open");
    }
}
