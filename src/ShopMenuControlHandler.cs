/*
 * Applies finished purchases: gem packs add to the saved gem count, the Venus purchase appends a
 * staff record, and the boosters halve spawn-time ranges in Variables. Gem, blueprint and staff
 * changes are written to disk at once; booster changes live only in the Variables fields.
 */
using UnityEngine;

public class ShopMenuControlHandler : MonoBehaviour {
    [SerializeField] private SaveLoadData saveLoadData;
    [SerializeField] private StaffSaveLoadData staffSaveLoadData;
    [SerializeField] private Variables variables;

    public void CompletePurchase250Gems () {
        AddGems (250);
    }

    public void CompletePurchase1500Gems () {
        AddGems (1500);
    }

    public void CompletePurchase7500Gems () {
        AddGems (7500);
    }

    public void CompletePurchase25000Gems () {
        AddGems (25000);
    }

    public void CompletePurchaseUltimateBreakRoom () {
        var roomBlueprint = saveLoadData.playerData.roomBlueprint;
        for (int i = 0; i < roomBlueprint.Count; i++) {
            if (roomBlueprint[i].blueprintName == "Ultimate Break Room") {
                roomBlueprint[i].blueprintAmount += roomBlueprint[i].costToBuild;
            }
        }
        saveLoadData.SaveData ();
    }

    //Venus is in no hireable list, so she is read from the staff data
    public void CompletePurchaseVenus () {
        StaffSO[] staffSOs = Resources.LoadAll<StaffSO> (ConstVariable._scriptableObjectPathForEmployee);
        var staffList = staffSaveLoadData.staffData.staff;
        int newStaffID = 0;
        for (int i = 0; i < staffList.Count; i++) {
            // The new ID is one past the highest existing staffID, or 0 for an empty list: IDs 0,
            // 1 and 4 give 5.
            if (staffList[i].staffID >= newStaffID) {
                newStaffID = staffList[i].staffID + 1;
            }
        }
        for (int i = 0; i < staffSOs.Length; i++) {
            if (staffSOs[i].staffName == "Venus") {
                // Venus joins unassigned, with no room and floor -1, and with stamina at her
                // maximum.
                staffList.Add (new Staff { staffID = newStaffID, staffName = "Venus", roomName = "", floorNumber = -1, stamina = staffSOs[i].staffStats.maxStamina, staffStats = staffSOs[i].staffStats });
            }
        }
        staffSaveLoadData.SaveEmployeeData ();
    }

    public void CompletePurchasePatientBooster () {
        // Halving both bounds halves the range: 10 to 20 becomes 5 to 10, and a second purchase
        // makes it 2.5 to 5.
        variables.patientEnterHospitalTimeMin /= 2;
        variables.patientEnterHospitalTimeMax /= 2;
    }

    public void CompletePurchaseMarketingBooster () {
        variables.consumerEnterHospitalTimeMin /= 2;
        variables.consumerEnterHospitalTimeMax /= 2;
    }

    /// <summary>
    /// Applies each booster once.
    /// </summary>
    public void CompleteComboPack () {
        CompletePurchasePatientBooster ();
        CompletePurchaseMarketingBooster ();
    }

    private void AddGems (int gems) {
        saveLoadData.playerData.gem += gems;
        // The gems are saved right away.
        saveLoadData.SaveData ();
    }
}
