using UnityEngine;

public class MailControlHandler : MonoBehaviour {
    [SerializeField] private SOCacheLoader soCacheLoader;
    [SerializeField] private GameObject mailButton;

    //The mail button shows while there are letters
    public void EnableOrDisableMailButton () {
        mailButton.SetActive (soCacheLoader.letterSoCache.Length > 0);
    }
}
