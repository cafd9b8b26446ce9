/*
 * Holds WardData in memory. OnEnable sets the file path and loads the JSON there when the file
 * exists, and otherwise keeps an empty WardData. SaveWardData overwrites that file, so OnEnable
 * must have run first.
 */
using System.IO;
using UnityEngine;

public class WardSaveLoadData : MonoBehaviour
{
    private string path;

    public WardData wardData = new WardData();

    //The ward file lies beside the player's save
    private void OnEnable()
    {
        path = (SystemDistributionController.isMobile ? Application.persistentDataPath : Application.dataPath + "/zBinaries") + "/.Shader14";

        if (File.Exists(path))
        {
            wardData = JsonUtility.FromJson<WardData>(File.ReadAllText(path));
        }
    }

    public void SaveWardData()
    {
        File.WriteAllText(path, JsonUtility.ToJson(wardData, true));
    }
}
