using UnityEngine;

/// <summary>
/// Start is empty, so this component keeps no state and changes nothing.
/// </summary>
public class ScreenResolutionHandler : MonoBehaviour {
    // Use this for initialization
    void Start () {
        

    }
}
