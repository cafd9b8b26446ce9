using UnityEngine;

public class GameSettings : MonoBehaviour {
    [SerializeField]
    private bool fullScreen;

    /// <summary>
    /// vSyncCount must be 0 for targetFrameRate to take effect. This object survives scene loads,
    /// so the settings stay in force.
    /// </summary>
    void Awake()
    {
        //never destroy on load since this will effect all scene
        DontDestroyOnLoad(gameObject);

        //disable v sync
        QualitySettings.vSyncCount = 0;
        //disable anti alaising
        QualitySettings.antiAliasing = 0;
        //set application target fps to 60
        Application.targetFrameRate = 60;
    }
}
