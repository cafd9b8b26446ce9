/*
 * Shows an animated "Checking version" message for about two and a half seconds, then loads scene
 * index 1. A separate connection check fetches the first 80 characters of a web page, then either
 * shows the error popup or loads the title scene. Closing that popup also loads the title scene.
 * Start runs only the coroutine, so CheckConnection is not called from here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using System.Net;
using System.IO;

public class VersionControlHandler : MonoBehaviour {
    [SerializeField]
    private TextMeshProUGUI versionCheckerText;
    [SerializeField]
    private GameObject errorPopupBox;
    [SerializeField]
    private GameObject background;
    [SerializeField]
    private GameObject versionControlSceneCanvas;
    [SerializeField]
    private Sprite standardBG;
    [SerializeField]
    private Sprite iphoneXBG;

    // Use this for initialization
    void Start () {
        StartCoroutine (RunVersionChecker ());
	}

    void CheckConnection () {
        string html = GetHtmlFromUri ("http://google.com");

        //if there's no internet connection, show the error popup
        if (html == string.Empty) {
            errorPopupBox.SetActive (true);
        } else {
            // The scene loads only when the fetched snippet contains the marker text; a different
            // non-empty page does nothing.
            if (html.Contains ("schema.org/WebPage")) {
                LoadTitleScene ();
            }
        }
    }

    string GetHtmlFromUri (string resource) {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create (resource);
        try {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse ()) {
                // Codes 200–298 count as success, and any other status leaves html empty, which
                // the caller reads as no connection.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess) {
                    using (StreamReader reader = new StreamReader (resp.GetResponseStream ())) {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document feel free to 
                        //adjust (probably stay under 300)
                        char[] cs = new char[80];
                        // A single Read can return fewer than 80 characters. Unfilled slots stay
                        // '\0' and are still appended, so a successful result is always 80
                        // characters long.
                        reader.Read (cs, 0, cs.Length);
                        foreach (char ch in cs) {
                            html += ch;
                        }
                    }
                }
            }
        } catch {
            // Any exception leads to an empty string, including network failures and the
            // WebException that GetResponse raises on error statuses.
            return string.Empty;
        }
        return html;
    }

    IEnumerator RunVersionChecker () {
        versionCheckerText.text = "Checking version.";
        yield return new WaitForSeconds (0.5f);
        versionCheckerText.text = "Checking version..";
        yield return new WaitForSeconds (0.5f);
        versionCheckerText.text = "Checking version...";
        yield return new WaitForSeconds (0.5f);
        versionCheckerText.text = "Checking version....";
        yield return new WaitForSeconds (0.5f);
        versionCheckerText.text = "Checking version..";
        yield return new WaitForSeconds (0.5f);

        LoadTitleScene ();
    }

    void LoadTitleScene () {
        // This loads build index 1, so the scene order in the build settings decides which scene
        // opens.
        SceneManager.LoadScene (1);
    }

    public void CloseErroBox () {
        errorPopupBox.SetActive (false);
        LoadTitleScene ();
    }

}
