/*
 * Uses server time to pay income for time spent away and to adjust staff stamina. Start fetches a
 * first date when the save has none, or runs the away check on mobile when it has one. It also
 * starts a loop that re-saves server time every two minutes, and resuming from pause runs the away
 * check again. The away check scales average hospital income by the minutes passed, up to a cap,
 * and changes rest-room and working-room stamina. It then shows a notification and saves the
 * server time as the new reference.
 */
using System.Collections;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    [SerializeField]
    private SaveLoadData saveLoadData;
    [SerializeField]
    private StaffSaveLoadData staffSaveLoadData;

    [SerializeField]
    private GameObject focusNotificationCanvas;

    [SerializeField]
    private MiniHospitalStatsControlHandler miniHospitalStatsControlHandler;
    [SerializeField]
    private FloorDataHandler floorDataHandler;
    [SerializeField]
    private StaffDataHandler staffDataHandler;

    [SerializeField]
    private TopMenuControlHandler topMenuControlHandler;

    [SerializeField]
    private CurrencyManager currencyManager;

    [SerializeField]
    private PopupCanvasManager popupCanvasManager;

    [SerializeField]
    private SoundManager soundManager;

    private int month;
    private int day;
    private int year;
    private int hour;
    private int minute;

    private string _url = "http://timeserver.example/getdate.php";
    private string _timeData;

    //for focus notification
    private const int maxTimeDifference = 240;
    /// <summary>
    /// Income per minute away as a fraction of average income. At the cap the payout is 240 × 0.05
    /// = 12 times the average.
    /// </summary>
    private const float multiplierTimeDifference = 0.05f;

    private const int timeIntervalTimeUpdate = 120; //2 mins

    private bool isOnline;

    /// <summary>
    /// The two year checks are exclusive. A save with a date gets the away check (mobile only), and
    /// one without gets its first date. The periodic loop starts either way.
    /// </summary>
    private void Start()
    {
        isOnline = true;
        //if year data in client return 0, means no data yet, execute the coroutine to get data from server
        if (saveLoadData.playerData.year != 0 && SystemDistributionController.isMobile)
        {
            StartCoroutine(PopupFocusNotification());
        }

        if(saveLoadData.playerData.year == 0)
        {
            StartCoroutine(InitDateTimeData());
        }

        StartCoroutine(UpdateServerTimeToPlayerData());
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause && saveLoadData.playerData.year != 0)
        {
            StartCoroutine(PopupFocusNotification());
        }    
    }

    /// <summary>
    /// Fetches server time once and saves it as the first reference date. An empty answer shows an
    /// error popup and leaves the saved year at zero, so the next Start tries again.
    /// </summary>
    private IEnumerator InitDateTimeData()
    {
        WWW www = new WWW(_url);
        yield return www;

        _timeData = www.text;
        
        if (_timeData == string.Empty)
        {
            popupCanvasManager.ActivatePopupErrorBoxCanvas("There was a problem connecting to the server");
        }
        else
        {
            // Text shaped M-D-Y/H:M splits on '/' into date and time, then on '-' and ':' into
            // five numbers. A missing part throws IndexOutOfRangeException and non-digit text
            // throws FormatException.
            string[] dateTimeValue = _timeData.Split('/');
            month = int.Parse(dateTimeValue[0].Split('-')[0]);
            day = int.Parse(dateTimeValue[0].Split('-')[1]);
            year = int.Parse(dateTimeValue[0].Split('-')[2]);
            hour = int.Parse(dateTimeValue[1].Split(':')[0]);
            minute = int.Parse(dateTimeValue[1].Split(':')[1]);

            SaveDateTime(month, day, year, hour, minute);
        }
    }

    private IEnumerator PopupFocusNotification()
    {
        PlayerData playerData = saveLoadData.playerData;

        WWW www = new WWW(_url);
        yield return www;

        //read the saved date after the wait, so that a check that ended meanwhile is not counted again
        int totalDayInData = new System.DateTime(playerData.year, playerData.month, playerData.day).DayOfYear;
        _timeData = www.text;

        if (_timeData == string.Empty)
        {
            popupCanvasManager.ActivatePopupErrorBoxCanvas("There was a problem connecting to the server");
        }
        else
        {
            string[] dateTimeValue = _timeData.Split('/');
            month = int.Parse(dateTimeValue[0].Split('-')[0]);
            day = int.Parse(dateTimeValue[0].Split('-')[1]);
            year = int.Parse(dateTimeValue[0].Split('-')[2]);
            hour = int.Parse(dateTimeValue[1].Split(':')[0]);
            minute = int.Parse(dateTimeValue[1].Split(':')[1]);

            int totalMinutesInData = 0;
            int totalDayNow = new System.DateTime(year, month, day).DayOfYear;
            int totalMinutesNow = 0;

            int differenceMinutes = 0;

            //if the year has changed, the time difference is set to the maximum
            if (year > playerData.year)
            {
                // DayOfYear restarts each year, so a later year skips the subtraction and pays the
                // capped amount.
                differenceMinutes = maxTimeDifference;
            }
            else
            {
                // Minutes from the start of the year: day 10 at 08:30 gives 10 × 1440 + 480 + 30 =
                // 14910. A server clock at or behind the saved time gives zero or less, and
                // nothing is paid.
                totalMinutesInData = totalDayInData * 24 * 60 + playerData.hour * 60 + playerData.minute;
                totalMinutesNow = totalDayNow * 24 * 60 + hour * 60 + minute;
                differenceMinutes = totalMinutesNow - totalMinutesInData;
            }

            if (differenceMinutes > 0)
            {
                int incomeEarning = 0;
                // Example: average income 50 and 30 minutes away gives round(50 × 30 × 0.05) = 75.
                // At 500 minutes the cap of 240 applies and gives 600.
                if (differenceMinutes >= maxTimeDifference)
                {
                    incomeEarning = Mathf.RoundToInt(miniHospitalStatsControlHandler.GetHospitalAverageIncome() * maxTimeDifference * multiplierTimeDifference);
                }
                else
                {
                    incomeEarning = Mathf.RoundToInt(miniHospitalStatsControlHandler.GetHospitalAverageIncome() * differenceMinutes * multiplierTimeDifference);
                }

                // Stamina uses the uncapped minute count. Rest-room gains apply whenever time has
                // passed, but working-room losses only when income was earned.
                AddStaffStaminaInBreakRoom(differenceMinutes);

                if(incomeEarning > 0)
                {
                    MinusStaffStaminaInWorkingRoom(differenceMinutes);

                    BitBenderGames.TouchInputController.isInMenu = true;
                    soundManager.PlaySelectMenuSFX();
                    focusNotificationCanvas.SetActive(true);
                    // The message is written to the canvas's fifth child, so that child order must
                    // stay.
                    focusNotificationCanvas.transform.GetChild(4).GetComponent<TMPro.TextMeshProUGUI>().text = "While you were away your hospital earned <color=#EDAB50FF>" + "$" + FormatNumber(incomeEarning) + "</color>";

                    // The save is written with the new money before CurrencyManager.AddMoney
                    // receives the same amount.
                    playerData.money += incomeEarning;
                    saveLoadData.SaveData();
                    currencyManager.AddMoney(incomeEarning);
                }
            }

            //put this after calculating, in order for the date time to be updated to server date time after the calculation in game
            SaveDateTime(month, day, year, hour, minute);
        }
    }

    /// <summary>
    /// Each pass waits two minutes, fetches server time and saves it. Empty or unparsable answers
    /// are skipped without a popup, so the loop keeps going.
    /// </summary>
    private IEnumerator UpdateServerTimeToPlayerData()  //update every 2 mins
    {
        while (isOnline)
        {
            yield return new WaitForSeconds(timeIntervalTimeUpdate);

            WWW www = new WWW(_url);
            yield return www;

            _timeData = www.text;

            if (_timeData == string.Empty)
            {
                
            }
            else
            {
                try
                {
                    string[] dateTimeValue = _timeData.Split('/');
                    month = int.Parse(dateTimeValue[0].Split('-')[0]);
                    day = int.Parse(dateTimeValue[0].Split('-')[1]);
                    year = int.Parse(dateTimeValue[0].Split('-')[2]);
                    hour = int.Parse(dateTimeValue[1].Split(':')[0]);
                    minute = int.Parse(dateTimeValue[1].Split(':')[1]);

                    SaveDateTime(month, day, year, hour, minute);
                }
                catch (System.Exception e)
                {
                    //an answer that is no date skips this update, and the next one comes as usual
                    Debug.Log(e.Message);
                }
            }
        }
    }

    private void SaveDateTime(int newMonth, int newDay, int newYear, int newHour, int newMinute)
    {        
        saveLoadData.playerData.month = newMonth;
        saveLoadData.playerData.day = newDay;
        saveLoadData.playerData.year = newYear;
        saveLoadData.playerData.hour = newHour;
        saveLoadData.playerData.minute = newMinute;
        saveLoadData.SaveData();
    }

    public void CloseFocusNotification()
    {
        soundManager.PlayCancelMenuSFX();
        focusNotificationCanvas.SetActive(false);
        BitBenderGames.TouchInputController.isInMenu = false;
    }

    /// <summary>
    /// Raises stamina by the minutes away for staff assigned to any of the four rest rooms, except
    /// the excluded staff name. Values are clamped at each member's maxStamina, and a member
    /// reaching the cap is removed from its floor. Both saves are then written and lighting is
    /// refreshed.
    /// </summary>
    private void AddStaffStaminaInBreakRoom(int staminaToAdd)
    {
        var staffList = staffSaveLoadData.staffData.staff;

        for (int i = 0; i < staffList.Count; i++)
        {
            if (staffList[i].roomName == "Break Room" || staffList[i].roomName == "Ultimate Break Room" || staffList[i].roomName == "Doctors Lounge" || staffList[i].roomName == "Nurse Station")
            {
                if (staffList[i].staffName != "Venus")
                {
                    staffList[i].stamina += staminaToAdd;
                    // Example: stamina 90, max 100, 30 minutes gives 120, which is clamped to 100
                    // and the member is removed. From 30, 60 minutes gives 90 and the member
                    // stays.
                    if (staffList[i].stamina > staffList[i].staffStats.maxStamina)
                    {
                        staffList[i].stamina = staffList[i].staffStats.maxStamina;

                        RemoveStaffGOFromGame(staffList[i].floorNumber, staffList[i].staffID);
                    }
                }
            }
        }

        saveLoadData.SaveData();
        staffSaveLoadData.SaveEmployeeData();
        floorDataHandler.UpdateRoomAndFurnitureSpriteLighting();
    }

    /// <summary>
    /// Uses the floor's list position as the floor number that MinusStaffStaminaFromFloor matches
    /// against staff floorNumber.
    /// </summary>
    private void MinusStaffStaminaInWorkingRoom(int staminaToMinus)
    {
        var floors = saveLoadData.playerData.floors;

        for (int i = 0; i < floors.Count; i++)
        {
            if (floors[i].room.roomType != RoomType.UtilityRoom)
            {
                MinusStaffStaminaFromFloor(i, staminaToMinus);
            }
        }

        staffSaveLoadData.SaveEmployeeData();
        saveLoadData.SaveData();
        floorDataHandler.UpdateRoomAndFurnitureSpriteLighting();
        topMenuControlHandler.EnableOrDisableReceptionWarningButton();
    }

    /// <summary>
    /// Lowers stamina for the floor's staff, except the excluded name. Reaching zero or below
    /// clamps to zero and removes the member from the floor.
    /// </summary>
    private void MinusStaffStaminaFromFloor(int newFloorNumber, int staminaToMinus)
    {
        var staffList = staffSaveLoadData.staffData.staff;

        for (int i = 0; i < staffList.Count; i++)
        {
            if(staffList[i].floorNumber == newFloorNumber)
            {
                if (staffList[i].staffName != "Venus")
                {
                    staffList[i].stamina -= staminaToMinus;

                    if (staffList[i].stamina <= 0)
                    {
                        staffList[i].stamina = 0;

                        RemoveStaffGOFromGame(newFloorNumber, staffList[i].staffID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects each room object to keep its StaffSpawnerHandler as the third child. The staff index
    /// is looked up before RemoveEmployeeOnFloor runs, then passed with the id to
    /// ProcessPlayerDataAndStaffData. The room's staff icon is refreshed last.
    /// </summary>
    private void RemoveStaffGOFromGame(int newFloorNumber, int newStaffID)
    {
        StaffSpawnerHandler staffSpawnerHandler = floorDataHandler.rooms[newFloorNumber].transform.GetChild(2).GetComponent<StaffSpawnerHandler>();
        int newStaffIndex = staffDataHandler.FindStaffIndexInPlayerFile(newFloorNumber, newStaffID);

        staffSpawnerHandler.RemoveEmployeeOnFloor(newStaffID);
        staffSpawnerHandler.ProcessPlayerDataAndStaffData(newStaffID, newStaffIndex, newFloorNumber, false);

        floorDataHandler.rooms[newFloorNumber].GetComponent<RoomDataHandler>().EnableOrDisableStaffIcon();
    }

    /// <summary>
    /// Below 100000 the number gets thousands separators. Larger values are divided by 1000
    /// recursively and marked K: 1234567 becomes 1234, giving "1,234K", while 99999 stays "99,999".
    /// </summary>
    private string FormatNumber(int num)
    {
        if (num >= 100000)
            return FormatNumber(num / 1000) + "K";

        return num.ToString("#,0");
    }
}
