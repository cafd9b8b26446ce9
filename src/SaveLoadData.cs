/*
 * Owns the player's save file. OnEnable picks a mobile or desktop location and renames a save
 * found under the old file name to newPath. It then builds a fresh save or loads the existing
 * JSON, and adds the Ultimate Break Room blueprint if it is absent. playerData is the shared
 * in-memory copy that other components change before calling SaveData. SaveData writes it as
 * indented JSON and refreshes ConstVariable._totalFloor.
 */
using System.IO;
using UnityEngine;

public class SaveLoadData : MonoBehaviour
{
    private string path;
    private string newPath;
    private string fileName = "PlayerData.json";

    public PlayerData playerData = new PlayerData();

    private void Awake()
    {
        // On desktop the folder must exist before OnEnable moves or writes files in it.
        // CreateDirectory does nothing when the folder is already there.
        if (!SystemDistributionController.isMobile)
        {
            Directory.CreateDirectory(Application.dataPath + "/zBinaries");
        }
    }

    private void OnEnable()
    {
        if (SystemDistributionController.isMobile)
        {
            path = Application.persistentDataPath + "/" + fileName;
            newPath = Application.persistentDataPath + "/.Shader15";
            
            //Check Old Ver
            if (File.Exists(path))
            {
                // File.Move throws if newPath already exists, so both names present at once stops
                // OnEnable here.
                File.Move(path, newPath);
            }

        }
        else if (!SystemDistributionController.isMobile)
        {
            path = Application.dataPath + "/zBinaries/" + fileName;
            newPath = Application.dataPath + "/zBinaries/.Shader15";

            //Check Old Ver
            if (File.Exists(path))
            {
                File.Move(path, newPath);
            }
        }

        if (!File.Exists(newPath))
        {
            CreateNewSaveFile();
        }
        else
        {
            LoadData();
        }

        //Add the Ultimate Break Room blueprint to saves that lack it
        bool isRoomNameExist = false;
        // This runs for both new and loaded saves. A fresh save may already hold this blueprint
        // from the room assets, so the scan prevents a duplicate. The new entry is written to disk
        // at the next SaveData call.
        for (int i = 0; i < playerData.roomBlueprint.Count; i++)
        {
            if(playerData.roomBlueprint[i].blueprintName == "Ultimate Break Room")
            {
                isRoomNameExist = true;
                break;
            }
        }

        if (!isRoomNameExist)
        {
            playerData.roomBlueprint.Add(new RoomBlueprint("Ultimate Break Room", RoomRarity.Gold, RoomType.UtilityRoom, 0, 5));
        }
    }

    /// <summary>
    /// Seeds an empty save with three floors, a floor price, zero currencies, a staff slot count,
    /// full volumes and the room blueprints. It then writes the file at once, so the next launch
    /// loads instead of rebuilding.
    /// </summary>
    private void CreateNewSaveFile()
    {
        Floor floor_initial = new Floor(Floor.level, new Room("EmptyFloor", RoomType.None, false));
        Floor floor_initial_second = new Floor(Floor.level, new Room("EmptyFloor", RoomType.None, false));
        Floor floor_initial_third = new Floor(Floor.level, new Room("Construction", RoomType.None, false));
        playerData.floors.Add(floor_initial);
        playerData.floors.Add(floor_initial_second);
        playerData.floors.Add(floor_initial_third);

        playerData.floorPrice = 10000;

        playerData.money = 0;
        playerData.gem = 0;
        playerData.staffTicket = 0;
        playerData.blueprintTicket = 0;

        playerData.staffSlots = 52;

        playerData.sfxVolume = 1;
        playerData.bgmVolume = 1;

        InitializeBlueprintData(playerData);
        SaveData();
    }

    /// <summary>
    /// Reception is added first with fixed values. The other rooms follow, grouped by type and,
    /// within each type, from bronze to gold rarity, which fixes the list order.
    /// </summary>
    private void InitializeBlueprintData(PlayerData playerData)
    {
        playerData.roomBlueprint.Add(new RoomBlueprint("Reception", RoomRarity.Bronze, RoomType.MedicalFacility, 3,3));
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.MedicalFacility, RoomRarity.Bronze);
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.MedicalFacility, RoomRarity.Silver);
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.MedicalFacility, RoomRarity.Gold);

        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.ConsumerRoom, RoomRarity.Bronze);
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.ConsumerRoom, RoomRarity.Silver);
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.ConsumerRoom, RoomRarity.Gold);

        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.UtilityRoom, RoomRarity.Bronze);
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.UtilityRoom, RoomRarity.Silver);
        LoopThroughBlueprintResourceAndAddToPlayerData(RoomType.UtilityRoom, RoomRarity.Gold);
    }

    /// <summary>
    /// Reloads all RoomSO assets on every call (nine per new save) and keeps those with the given
    /// type and rarity. Reception is skipped because it was added separately. Each entry starts at
    /// zero and takes the asset's costToBuild.
    /// </summary>
    private void LoopThroughBlueprintResourceAndAddToPlayerData(RoomType newRoomType, RoomRarity newRoomRarity)
    {
        RoomSO[] newRoomSoCache = Resources.LoadAll<RoomSO>(ConstVariable._scriptableObjectPathForRoom);

        for (int i = 0; i < newRoomSoCache.Length; i++)
        {
            if (newRoomSoCache[i].roomType == newRoomType && newRoomSoCache[i].roomRarity == newRoomRarity && newRoomSoCache[i].roomName != "Reception")
            {
                playerData.roomBlueprint.Add(new RoomBlueprint(newRoomSoCache[i].roomName, newRoomSoCache[i].roomRarity, newRoomSoCache[i].roomType, 0, newRoomSoCache[i].costToBuild));
            }
        }
    }

    public void SaveData()
    {
        PlayerJsonWrapper playerJsonWrapper = new PlayerJsonWrapper() { playerData = this.playerData };
        string json = JsonUtility.ToJson(playerJsonWrapper, true);
        File.WriteAllText(newPath, json);

        ConstVariable._totalFloor = playerData.floors.Count;
    }

    /// <summary>
    /// Updates one floor's room and persists the whole save. An index outside floors throws before
    /// anything is written.
    /// </summary>
    public void SaveData(int floorIndexSelected, string newRoomName, RoomType newRoomType, bool newIsOccupied)
    {
        playerData.floors[floorIndexSelected].room.roomName = newRoomName;
        playerData.floors[floorIndexSelected].room.roomType = newRoomType;
        playerData.floors[floorIndexSelected].room.isOccupied = newIsOccupied;

        SaveData();
    }

    private void LoadData()
    {
        try
        {
            if (File.Exists(newPath))
            {
                string json = File.ReadAllText(newPath);
                PlayerJsonWrapper playerJsonWrapper = JsonUtility.FromJson<PlayerJsonWrapper>(json);
                playerData = playerJsonWrapper.playerData;

                ConstVariable._totalFloor = playerData.floors.Count;
            }
        }
        catch (System.Exception e)
        {
            // Any read or parse failure lands here, including a wrapper with no data that fails on
            // floors.Count.
            Debug.Log(e.Message);

            //keep the unreadable save beside a new one rather than overwrite it
            File.Move(newPath, newPath + ".bak", true);
            // Reset first because CreateNewSaveFile appends floors and blueprints to the lists
            // playerData already holds.
            playerData = new PlayerData();
            CreateNewSaveFile();
        }
    }

    public PlayerData GetPlayerData()
    {
        return playerData;
    }
}
