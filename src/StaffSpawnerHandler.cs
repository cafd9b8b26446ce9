/*
 * Removes a staff child by ID from this spawner, and sets a staff record's room and floor when it
 * is assigned or taken off.
 */
using UnityEngine;

public class StaffSpawnerHandler : MonoBehaviour {
    [SerializeField] private SaveLoadData saveLoadData;
    [SerializeField] private StaffSaveLoadData staffSaveLoadData;

    //Each staff on the floor is a child named by its staff ID
    public void RemoveEmployeeOnFloor (int newStaffID) {
        for (int i = 0; i < transform.childCount; i++) {
            if (transform.GetChild (i).name == newStaffID.ToString ()) {
                // Only the first child whose name equals the ID is destroyed, and Destroy takes
                // effect at the end of the frame.
                Destroy (transform.GetChild (i).gameObject);
                break;
            }
        }
    }

    public void ProcessPlayerDataAndStaffData (int newStaffID, int newStaffIndex, int newFloorNumber, bool isAssigned) {
        // The index reads the staff list directly; the record changes in place and nothing is
        // saved here.
        Staff staff = staffSaveLoadData.staffData.staff[newStaffIndex];
        if (isAssigned) {
            staff.roomName = saveLoadData.playerData.floors[newFloorNumber].room.roomName;
            staff.floorNumber = newFloorNumber;
        } else {
            // An empty room and floor -1 match no floor in RoomDataHandler or FloorDataHandler.
            staff.roomName = "";
            staff.floorNumber = -1;
        }
    }
}
