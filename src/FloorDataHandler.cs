/*
 * Keeps the room objects indexed by floor, plus a static currentFloorSelected that other handlers
 * read, and tints each room by its staff.
 */
using UnityEngine;

public class FloorDataHandler : MonoBehaviour {
    public static int currentFloorSelected;

    public GameObject[] rooms;

    [SerializeField] private StaffSaveLoadData staffSaveLoadData;
    [SerializeField] private SoundManager soundManager;

    public SoundManager GetSoundManager () {
        return soundManager;
    }

    //A floor's room and furniture are lit while a staff with stamina works there, dimmed otherwise
    public void UpdateRoomAndFurnitureSpriteLighting () {
        var staffList = staffSaveLoadData.staffData.staff;
        for (int i = 0; i < rooms.Length; i++) {
            bool isLit = false;
            for (int j = 0; j < staffList.Count; j++) {
                // A room is lit by the first staff record with floorNumber i and stamina above 0;
                // unassigned staff, at floor -1, match no room.
                if (staffList[j].floorNumber == i && staffList[j].stamina > 0) {
                    isLit = true;
                    break;
                }
            }
            Color lighting = isLit ? new Color (1, 1, 1) : new Color (0.5f, 0.5f, 0.5f);
            rooms[i].GetComponent<SpriteRenderer> ().color = lighting;
            // Child 0 is taken as the furniture and must carry a SpriteRenderer; unlit rooms get
            // every channel at half.
            rooms[i].transform.GetChild (0).GetComponent<SpriteRenderer> ().color = lighting;
        }
    }
}
