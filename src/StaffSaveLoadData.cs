/*
 * Loads the staff list from a JSON file when enabled and writes it back, indented, on
 * SaveEmployeeData; OnEnable chooses the path, so saving needs an earlier enable.
 */
using System.IO;
using UnityEngine;

public class StaffSaveLoadData : MonoBehaviour
{
    private string path;

    public StaffData staffData = new StaffData();

    //The staff file lies beside the player's save
    private void OnEnable()
    {
        path = (SystemDistributionController.isMobile ? Application.persistentDataPath : Application.dataPath + "/zBinaries") + "/.Shader16";

        // When no file exists, the empty default list stays.
        if (File.Exists(path))
        {
            staffData = JsonUtility.FromJson<StaffData>(File.ReadAllText(path));
        }
    }

    public void SaveEmployeeData()
    {
        File.WriteAllText(path, JsonUtility.ToJson(staffData, true));
    }
}
