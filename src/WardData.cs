/*
 * Ward rooms and a floor price, kept together as one serializable record.
 */
using System.Collections.Generic;

[System.Serializable]
public class WardData
{
    public List<Room> wards = new List<Room>();
    public int floorPrice;
}
