/*
 * Asset holding a room's name, type, rarity, build cost and income.
 */
using UnityEngine;

public class RoomSO : ScriptableObject
{
    public string roomName;
    public RoomType roomType;
    public RoomRarity roomRarity;
    public int costToBuild;
    public int income;
}
