/*
 * Awake sets the static isMobile flag to true for other components that choose mobile paths. Start
 * shows the inspector-set version string.
 */
using TMPro;
using UnityEngine;

public class SystemDistributionController : MonoBehaviour
{
    public static bool isMobile;

    [SerializeField]
    private string versionControl;

    [SerializeField]
    private TextMeshProUGUI versionControlText;
    [SerializeField]
    private GameObject mainTitleCanvas;
    [SerializeField]
    private GameObject background;
    [SerializeField]
    private Sprite standardBG;
    [SerializeField]
    private Sprite iphoneXBG;

    private void Awake()
    {
        isMobile = true;
    }

    private void Start()
    {
        versionControlText.text = versionControl;
    }
}
