using UnityEngine;

public class StaffDataHandler : MonoBehaviour {
    [SerializeField] private StaffSaveLoadData staffSaveLoadData;

    //The index of the staff on this floor in the staff file, -1 when there is none
    public int FindStaffIndexInPlayerFile (int newFloorNumber, int newStaffID) {
        var staffList = staffSaveLoadData.staffData.staff;
        for (int i = 0; i < staffList.Count; i++) {
            if (staffList[i].floorNumber == newFloorNumber && staffList[i].staffID == newStaffID) {
                return i;
            }
        }
        return -1;
    }
}
