/*
 * Serializable shape of the staff save: a list of staff records, each tied to a room name and
 * floor number, with current stamina and a StaffStats holding the maximum.
 */
using System.Collections.Generic;

[System.Serializable]
public class StaffData
{
    public List<Staff> staff = new List<Staff>();
}

[System.Serializable]
public class Staff
{
    public int staffID;
    public string staffName;
    public string roomName;
    public int floorNumber;
    public int stamina;
    public StaffStats staffStats;
}

[System.Serializable]
public class StaffStats
{
    public int maxStamina;
}
