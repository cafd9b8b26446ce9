/*
 * Drives the ward-building menu. Each ward button records a room name and type and moves the
 * selection highlight. The build button spends blueprints from the saved player data before
 * handing the room to the ward builder. Opening the menu shows the ticket canvas, hides the
 * highlight and refreshes each slot's owned/cost count. Closing restores the bottom menu, quest
 * icons and mail button, and clears the menu flags used by camera and touch input. BuildRoomButton
 * depends on a ward button having been pressed first, because it matches on roomNameSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildWardRoomMenuControlHandler : MonoBehaviour {
    [SerializeField] private SaveLoadData saveLoadData;

    [SerializeField] private GameObject buildWardCanvas;
    [SerializeField] private GameObject bottomMenuCanvas;
    [SerializeField] private GameObject blueprintSelectedButton;
    [SerializeField] private WardBuilderHandler wardBuilderHandler;
    [SerializeField] private GameObject blueprintPanelSlots;
    [SerializeField] private PopupCanvasManager popupCanvasManager;
    [SerializeField] private GameObject blueprintTicketCanvas;

    [Header ("MailAndQuest")]
    [SerializeField] private MailControlHandler mailControlHandler;
    [SerializeField] private GameObject mailIcons;
    [SerializeField] private GameObject questIcons;
    [SerializeField] private GameObject blueprintTicketIcon;

    [Header ("Droplet")]
    [SerializeField] private Image dropletIcon;
    [SerializeField] private Sprite bronzeDroplet;
    [SerializeField] private Sprite silverDroplet;
    [SerializeField] private Sprite goldDroplet;

    /// <summary>
    /// Set by the ward buttons, and it must equal a blueprintName in the saved list for
    /// BuildRoomButton to act.
    /// </summary>
    private string roomNameSelected;
    private RoomType roomType;

    // Use this for initialization
    void OnEnable () {
        blueprintTicketCanvas.SetActive (true);
        blueprintSelectedButton.SetActive (false);
        UpdateBlueprintAmountUI ();
    }

    //The close button for building ward canvas
    public void CloseWardCanvas () {
        blueprintTicketIcon.SetActive (false);
        buildWardCanvas.SetActive (false);
        // Both static flags are cleared so that camera and touch input respond again once the menu
        // is gone.
        CameraHandler.isInMenu = false;
        BitBenderGames.TouchInputController.isInMenu = false;
        bottomMenuCanvas.SetActive (true);
        mailControlHandler.EnableOrDisableMailButton ();
        questIcons.SetActive (true);
    }

    // Male Ward button
    public void MaleWardButton () {
        MoveBlueprintSelectedButton (new Vector2 (-210, 1636), bronzeDroplet);
        roomNameSelected = "Male Ward";
        roomType = RoomType.WardRoom;
    }

    // Female Ward button
    public void FemaleWardButton () {
        MoveBlueprintSelectedButton (new Vector2 (10, 1636), bronzeDroplet);
        roomNameSelected = "Female Ward";
        roomType = RoomType.WardRoom;
    }

    //Build the selected room - if the button Male Ward in the building
    public void BuildRoomButton () {
        var roomBlueprint = saveLoadData.playerData.roomBlueprint;
        // On a name match with enough blueprints, the loop deducts the cost, saves, builds and
        // stops; for example, amount 3 with cost 2 leaves 1. With too few, an error popup is shown
        // and the loop carries on.
        for (int i = 0; i < roomBlueprint.Count; i++) {
            if (roomNameSelected == roomBlueprint[i].blueprintName) {
                if (roomBlueprint[i].blueprintAmount >= roomBlueprint[i].costToBuild) {
                    roomBlueprint[i].blueprintAmount -= roomBlueprint[i].costToBuild;
                    // Saving comes before BuildRoom, so the deduction is stored before the room is
                    // handed to the builder.
                    saveLoadData.SaveData ();
                    BuildRoom (roomNameSelected, roomType, true);
                    break;
                }
                //Else show error message, not enough blueprint
                else {
                    popupCanvasManager.ActivatePopupError("Not enough " + roomBlueprint[i].blueprintName + " blueprint.");
                }
            }
        }
    }

    //Close the canvas and build the ward room
    private void BuildRoom (string newRoomName, RoomType newRoomType, bool newIsOccupied) {
        CloseWardCanvas ();
        wardBuilderHandler.BuildRoom (newRoomName, newRoomType, newIsOccupied);
    }

    private void MoveBlueprintSelectedButton (Vector2 newVector2, Sprite newDropletSprite) {
        // Deactivating and then reactivating makes the highlight go through disable and enable
        // again each time a ward is chosen.
        blueprintSelectedButton.SetActive (false);
        blueprintSelectedButton.SetActive (true);
        blueprintSelectedButton.GetComponent<RectTransform> ().localPosition = newVector2;
        dropletIcon.sprite = newDropletSprite;
    }

    private void UpdateBlueprintAmountUI () {
        var roomBlueprint = saveLoadData.playerData.roomBlueprint;
        // The childCount - 1 bound skips the panel's last child. Each slot is matched to a
        // blueprint by its GameObject name, and its third child's text shows amount/cost, such as
        // "1/2".
        for (int i = 0; i < blueprintPanelSlots.transform.childCount - 1; i++) {
            for (int j = 0; j < roomBlueprint.Count; j++) {
                if (blueprintPanelSlots.transform.GetChild (i).name == roomBlueprint[j].blueprintName) {
                    blueprintPanelSlots.transform.GetChild (i).GetChild (2).GetComponent<TMPro.TextMeshProUGUI> ().text = roomBlueprint[j].blueprintAmount + "/" + roomBlueprint[j].costToBuild.ToString ();
                }
            }
        }
    }
}
