/*
 * Activates the finger pointer and places it at the room of FloorDataHandler.currentFloorSelected.
 */
using UnityEngine;

public class TutorialControlHandler : MonoBehaviour {
    [SerializeField] private FloorDataHandler floorDataHandler;
    [SerializeField] private GameObject fingerTap;

    //Show the finger on the selected floor's room
    public void EnableFingerTapBasedOnMilestoneForRoomBuilt () {
        fingerTap.SetActive (true);
        // The selected floor must be a valid rooms index, 0 to 11 in the built scene.
        fingerTap.transform.position = floorDataHandler.rooms[FloorDataHandler.currentFloorSelected].transform.position;
    }
}
