/*
 * Shows the reception warning button unless some staff record has the room name "Reception" with
 * stamina above 0.
 */
using UnityEngine;

public class TopMenuControlHandler : MonoBehaviour {
    [SerializeField] private StaffSaveLoadData staffSaveLoadData;
    [SerializeField] private GameObject receptionWarningButton;

    //The warning shows while the Reception has no staff with stamina left
    public void EnableOrDisableReceptionWarningButton () {
        bool hasWorkingStaff = false;
        var staffList = staffSaveLoadData.staffData.staff;
        for (int i = 0; i < staffList.Count; i++) {
            // The match is exact and case-sensitive; a Reception staff at 0 stamina leaves the
            // warning on.
            if (staffList[i].roomName == "Reception" && staffList[i].stamina > 0) {
                hasWorkingStaff = true;
                break;
            }
        }
        receptionWarningButton.SetActive (!hasWorkingStaff);
    }
}
