/*
 * Hides this floor's staff icon while any staff record carries its floorNumber, whatever that
 * staff's stamina.
 */
using UnityEngine;

public class RoomDataHandler : MonoBehaviour {
    [SerializeField] private int floorNumber;
    [SerializeField] private GameObject staffIcon;
    [SerializeField] private StaffSaveLoadData staffSaveLoadData;

    //The staff icon shows while no staff is in this floor's room
    public void EnableOrDisableStaffIcon () {
        bool hasStaff = false;
        var staffList = staffSaveLoadData.staffData.staff;
        for (int i = 0; i < staffList.Count; i++) {
            // Unassigned staff carry floorNumber -1, so they hide no icon.
            if (staffList[i].floorNumber == floorNumber) {
                hasStaff = true;
                break;
            }
        }
        staffIcon.SetActive (!hasStaff);
    }
}
