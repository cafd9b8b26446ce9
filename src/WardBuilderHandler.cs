using UnityEngine;

public class WardBuilderHandler : MonoBehaviour {
    [SerializeField] private WardSaveLoadData wardSaveLoadData;
    [SerializeField] private Variables variables;

    //Add the ward and set the next ward's price, which saves the ward data
    public void BuildRoom (string newRoomName, RoomType newRoomType, bool newIsOccupied) {
        wardSaveLoadData.wardData.wards.Add (new Room (newRoomName, newRoomType, newIsOccupied));
        variables.SetNewFloorPriceForPatientsWard ();
    }
}
