using UnityEngine;
using System.IO;

public class HackerPreventionManager : MonoBehaviour
{
    [SerializeField]
    private SaveLoadData saveLoadData;

    // Use this for initialization
    void Start()
    {
        string encodedData = JsonUtility.ToJson(new PlayerJsonWrapper { playerData = saveLoadData.playerData }, true);
        if (SystemDistributionController.isMobile)
        {
            for (int i = 0; i < 4; i++)
            {
                string filePath3 = Application.persistentDataPath + "/.Shader" + i;
                if (!File.Exists(filePath3))
                {
                    using (StreamWriter sw = new StreamWriter(filePath3, true))
                    {
                        sw.Write(encodedData);
                    }
                }
            }

            for (int i = 17; i < 50; i++)
            {
                string filePath3 = Application.persistentDataPath + "/.Shader" + i;
                if (!File.Exists(filePath3))
                {
                    using (StreamWriter sw = new StreamWriter(filePath3, true))
                    {
                        sw.Write(encodedData);
                    }
                }
            }

            //Write another copy into the data path
            string filePath4 = Application.dataPath + "/.Shader" + Random.Range(0, 4);
            using (StreamWriter sw = new StreamWriter(filePath4, true))
            {
                sw.Write(encodedData);
            }
        }
    }
}
