/*
 * Receives animation events from a room-building animation on an object named after its floor
 * number. It hides that floor's star holder at start and triggers the tutorial finger tap when
 * building begins on floor 0 or 2. On finish, it triggers the tap again, shows the stars and
 * destroys itself, and it plays the build-complete sound when asked.
 */
using UnityEngine;

public class RoomBuildingAnimObserver : MonoBehaviour
{

    private TutorialControlHandler tutorialControlHandler;
    private FloorDataHandler floorDataHandler;
    private GameObject starHolder;

    private int thisFloorNumber;

    // Use this for initialization
    void Start()
    {
        tutorialControlHandler = FindObjectOfType<TutorialControlHandler>();
        floorDataHandler = FindObjectOfType<FloorDataHandler>();

        // The object's name must parse as an int, otherwise int.Parse throws, and the value
        // indexes floorDataHandler.rooms.
        thisFloorNumber = int.Parse(gameObject.name);

        if (floorDataHandler != null)
        {
            starHolder = floorDataHandler.rooms[thisFloorNumber].transform.GetChild(4).transform.GetChild(1).gameObject;
            starHolder.SetActive(false);
        }
    }

    //receive the message from animator
    public void FinishBuilding(string message)
    {
        if (message.Equals("Start Building room"))
        {
            if (FloorDataHandler.currentFloorSelected == 0)
            {
                tutorialControlHandler.EnableFingerTapBasedOnMilestoneForRoomBuilt();
            } else if (FloorDataHandler.currentFloorSelected == 2)
            {
                tutorialControlHandler.EnableFingerTapBasedOnMilestoneForRoomBuilt();
            }            
        }
        else if (message.Equals("Finish building room"))
        {
            if (floorDataHandler != null)
            {
                // starHolder is set only when floorDataHandler was found in Start, hence the same
                // check here.
                starHolder.SetActive(true);
            }
            tutorialControlHandler.EnableFingerTapBasedOnMilestoneForRoomBuilt();
            Destroy(gameObject);
        }
        else if (message.Equals("PlayCompleteBuildSFX"))
        {
            floorDataHandler.GetSoundManager().PlayBuildRoomCopmleteSFX();
        }
    }
}
