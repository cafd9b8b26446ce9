/*
 * Plain serializable classes hold the saved player state: floors, each with one room, room
 * blueprints, currencies, volume settings and a game clock, plus the enums for room kind and
 * rarity. PlayerJsonWrapper puts the data under a single playerData field for JSON reading and
 * writing.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlayerData
{
    /// <summary>
    /// The lists start empty, so a new PlayerData has no floors or blueprints rather than null
    /// lists.
    /// </summary>
    public List<Floor> floors = new List<Floor>();
    public List<RoomBlueprint> roomBlueprint = new List<RoomBlueprint>();
    public int floorPrice;

    public int money;
    public int gem;
    public int staffTicket;
    public int blueprintTicket;

    public int staffSlots;

    public float sfxVolume;
    public float bgmVolume;

    public int month;
    public int day;
    public int year;
    public int hour;
    public int minute;
}

[System.Serializable]
public class PlayerJsonWrapper
{
    public PlayerData playerData;
}

/// <summary>
/// Floor.level is static, so every floor shares it and JsonUtility does not save it; floorLevel
/// holds each floor's own value.
/// </summary>
[System.Serializable]
public class Floor
{
    //the level a new floor starts at
    public static int level = 1;

    public int floorLevel;
    public Room room;

    public Floor(int newFloorLevel, Room newRoom)
    {
        floorLevel = newFloorLevel;
        room = newRoom;
    }
}

[System.Serializable]
public class Room
{
    public string roomName;
    public RoomType roomType;
    public bool isOccupied;

    public Room(string newRoomName, RoomType newRoomType, bool newIsOccupied)
    {
        roomName = newRoomName;
        roomType = newRoomType;
        isOccupied = newIsOccupied;
    }
}

[System.Serializable]
public class RoomBlueprint
{
    public string blueprintName;
    public RoomRarity blueprintRarity;
    public RoomType blueprintType;
    public int blueprintAmount;
    public int costToBuild;

    public RoomBlueprint(string newBlueprintName, RoomRarity newBlueprintRarity, RoomType newBlueprintType, int newBlueprintAmount, int newCostToBuild)
    {
        blueprintName = newBlueprintName;
        blueprintRarity = newBlueprintRarity;
        blueprintType = newBlueprintType;
        blueprintAmount = newBlueprintAmount;
        costToBuild = newCostToBuild;
    }
}

/// <summary>
/// None, the first member, is the value 0 that an unset RoomType field holds, just as Bronze is for
/// RoomRarity.
/// </summary>
public enum RoomType { None, MedicalFacility, ConsumerRoom, UtilityRoom, WardRoom }

public enum RoomRarity { Bronze, Silver, Gold }
