/*
 * Sums income over the saved floors by matching each floor's room name against the cached room
 * assets.
 */
using UnityEngine;

public class MiniHospitalStatsControlHandler : MonoBehaviour {
    [SerializeField] private SaveLoadData saveLoadData;
    [SerializeField] private SOCacheLoader soCacheLoader;

    //The income of each room built on the floors, added up
    public int GetHospitalAverageIncome () {
        int totalIncome = 0;
        var floors = saveLoadData.playerData.floors;
        for (int i = 0; i < floors.Count; i++) {
            for (int j = 0; j < soCacheLoader.roomSoCache.Length; j++) {
                // Every matching asset counts, so two floors that each match one income-50 asset
                // give 100; floors with no match add 0.
                if (floors[i].room.roomName == soCacheLoader.roomSoCache[j].roomName) {
                    totalIncome += soCacheLoader.roomSoCache[j].income;
                }
            }
        }
        return totalIncome;
    }
}
