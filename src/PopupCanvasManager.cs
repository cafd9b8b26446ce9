/*
 * Shows one of two popup objects and writes the given text into the TextMeshProUGUI on that same
 * object.
 */
using TMPro;
using UnityEngine;

public class PopupCanvasManager : MonoBehaviour {
    [SerializeField] private GameObject popupError;
    [SerializeField] private GameObject popupErrorBoxCanvas;

    public void ActivatePopupError (string errorText) {
        ActivatePopup (popupError, errorText);
    }

    public void ActivatePopupErrorBoxCanvas (string errorText) {
        ActivatePopup (popupErrorBoxCanvas, errorText);
    }

    private void ActivatePopup (GameObject popup, string errorText) {
        popup.SetActive (true);
        // The text component must be on the popup object itself, not on a child.
        popup.GetComponent<TextMeshProUGUI> ().text = errorText;
    }
}
