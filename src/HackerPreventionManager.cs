/*
 * On mobile, serialises the current player data to indented JSON at start and writes it to hidden
 * .Shader-numbered files. Indices 0–3 and 17–49 go under the persistent data path, and each is
 * written only if it is missing. One more copy goes under the data path with a random index from 0
 * to 3.
 */
using UnityEngine;
using System.IO;

public class HackerPreventionManager : MonoBehaviour
{
    [SerializeField]
    private SaveLoadData saveLoadData;

    // Use this for initialization
    void Start()
    {
        string json = JsonUtility.ToJson(new PlayerJsonWrapper { playerData = saveLoadData.playerData }, true);
        if (SystemDistributionController.isMobile)
        {
            for (int i = 0; i < 4; i++)
            {
                string filePath = Application.persistentDataPath + "/.Shader" + i;
                if (!File.Exists(filePath))
                {
                    using (StreamWriter sw = new StreamWriter(filePath, true))
                    {
                        sw.Write(json);
                    }
                }
            }

            // Indices 4 to 16 are not written by this loop.
            for (int i = 17; i < 50; i++)
            {
                string filePath = Application.persistentDataPath + "/.Shader" + i;
                if (!File.Exists(filePath))
                {
                    using (StreamWriter sw = new StreamWriter(filePath, true))
                    {
                        sw.Write(json);
                    }
                }
            }

            //Write another copy into the data path
            string dataFilePath = Application.dataPath + "/.Shader" + Random.Range(0, 4);
            // This file is opened in append mode with no existence check, so each start adds
            // another JSON copy to it.
            using (StreamWriter sw = new StreamWriter(dataFilePath, true))
            {
                sw.Write(json);
            }
        }
    }
}
