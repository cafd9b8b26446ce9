/*
 * Asset giving a staff name and its StaffStats.
 */
using UnityEngine;

public class StaffSO : ScriptableObject
{
    public string staffName;
    public StaffStats staffStats;
}
