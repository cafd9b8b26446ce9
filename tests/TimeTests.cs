/*
 * Checks how the game uses the server clock: stamping a new save, paying earnings for the time
 * away and moving staff stamina. Save writes a player file a given number of minutes old, and
 * Player reads a save file back for the asserts. Tests that need the clock start a time server
 * inside using. Without the server, an error shows and no date is loaded.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class TimeTests
{
    readonly Game game = new Game();

    /// <summary>
    /// Counts minutes with every month taken as 30 days; for example month 2, day 3, 04:05 gives
    /// (60 + 3) × 1440 + 245 = 90965. Only differences between nearby times are compared.
    /// </summary>
    static int Minutes(PlayerData player) => (player.month * 30 + player.day) * 24 * 60 + player.hour * 60 + player.minute;

    /// <summary>
    /// The maximum stamina is 100, which is the cap the stamina assert expects resting staff to
    /// reach.
    /// </summary>
    static Staff Staff(int id, string room, int floor, int stamina) => new Staff { staffID = id, staffName = "Staff" + id, roomName = room, floorNumber = floor, stamina = stamina, staffStats = new StaffStats { maxStamina = 100 } };

    [Fact]
    public void FirstStartSavesTheServersDateAndTime()
    {
        using (Game.StartTimeServer().Server)
        {
            game.Run(1, "load 2", "wait 0.1");
            PlayerData player = game.Player(game.Persistent(".Shader15"));
            DateTime now = DateTime.Now;
            Assert.Equal((now.Year, now.Month, now.Day), (player.year, player.month, player.day));
            // A minute may tick between the save and this check, so a gap of 0 or 1 is allowed.
            Assert.InRange(now.Hour * 60 + now.Minute - player.hour * 60 - player.minute, 0, 1);
        }
    }

    [Fact]
    public void WithoutTheServerItsErrorShows()
    {
        Assert.Contains("text \"There was a problem connecting to the server\"", game.Run(1, "load 2", "wait 0.1", "show PopupErrorBoxCanvas"));
        // Year 0 shows that no server date reached the player data.
        Assert.Equal(0, Object.FindObjectOfType<SaveLoadData>().playerData.year);
    }

    [Fact]
    public void StartingOnMobileShowsTheAwayEarningsAndMovesStamina()
    {
        PlayerData saved = game.Save("persistent", 30, "Reception", "Break Room", "Consultation Room");
        StaffData staff = new StaffData();
        staff.staff.AddRange(new[] { Staff(1, "Reception", 0, 20), Staff(2, "Break Room", 1, 90), Staff(3, "Consultation Room", 2, 50), Staff(4, "Break Room", 1, 10) });
        File.WriteAllText(game.Persistent(".Shader16"), JsonUtility.ToJson(staff, true));
        using (Game.StartTimeServer().Server)
        {
            string shown = game.Run(1, "load 2", "wait 0.1", "show FocusNotificationText", "show CurrencyManager", "show ReceptionWarningButton",
                "show StaffIcon0", "show StaffIcon1", "show Room0", "show Furniture2", "TimeManager CloseFocusNotification", "show FocusNotificationCanvas");
            PlayerData player = game.Player(game.Persistent(".Shader15"));
            int minutes = Minutes(player) - Minutes(saved);
            // The save is 30 minutes old, and up to one more minute can pass during the run.
            Assert.InRange(minutes, 30, 31);
            // At 30 minutes, 25 × 30 × 0.05 = 37.5, which Mathf.RoundToInt rounds to 38; at 31
            // minutes it gives 38.75, which rounds to 39.
            int earned = Mathf.RoundToInt(25 * minutes * 0.05f);
            Assert.Contains("While you were away your hospital earned <color=#EDAB50FF>$" + earned + "</color>", shown);
            Assert.Equal(500 + earned, player.money);
            Assert.Contains("text \"$" + (500 + earned) + "\"", shown);
            Assert.All(new[] { "ReceptionWarningButton: active", "StaffIcon0: active", "StaffIcon1: inactive", "FocusNotificationCanvas: inactive" }, line => Assert.Contains(line, shown));
            // Searching from the object's name onward ties each colour to Room0 or Furniture2 and
            // not to an earlier object.
            Assert.Contains("colour RGBA(0.500, 0.500, 0.500, 1.000)", shown.Substring(shown.IndexOf("Room0:")));
            Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 1.000)", shown.Substring(shown.IndexOf("Furniture2:")));

            staff = JsonUtility.FromJson<StaffData>(File.ReadAllText(game.Persistent(".Shader16")));
            // Staff 1 works at reception: 20 − 30 falls to 0 and leaves its floor (-1). Staff 2
            // rests: 90 + 30 is capped at 100 and leaves its floor. Staff 3 loses one point a
            // minute and stays on floor 2. Staff 4 gains one point a minute and stays on floor 1.
            Assert.Equal(new[] { "0 -1", "100 -1", 50 - minutes + " 2", 10 + minutes + " 1" }, staff.staff.Select(s => s.stamina + " " + s.floorNumber));
        }
    }

    [Fact]
    public void EarningsStopAtFourHours()
    {
        game.Save("persistent", 300, "Reception", "Consultation Room");
        using (Game.StartTimeServer().Server)
        {
            // The save is 300 minutes old, but $300 matches only 240 minutes at the 25 × 0.05 rate
            // from the earnings test.
            Assert.Contains("earned <color=#EDAB50FF>$300</color>", game.Run(1, "load 2", "wait 0.1", "show FocusNotificationText"));
        }
    }

    [Fact]
    public void AResumeWhileTheStartAsksTheTimePaysOnce()
    {
        PlayerData saved = game.Save("persistent", 0, "Reception", "Consultation Room");
        DateTime yesterday = DateTime.Now.AddDays(-1);
        (saved.year, saved.month, saved.day) = (yesterday.Year, yesterday.Month, yesterday.Day);
        File.WriteAllText(game.Persistent(".Shader15"), JsonUtility.ToJson(new PlayerJsonWrapper { playerData = saved }, true));
        using (Game.StartTimeServer().Server)
        {
            game.Run(1, "load 2", "resume", "wait 0.1");
            // 800 is the starting 500 plus one capped payment of 300; paying on both the start and
            // the resume would give 1100.
            Assert.Equal(800, game.Player(game.Persistent(".Shader15")).money);
        }
    }

    [Fact]
    public void ResumingInANewYearEarnsTheMost()
    {
        game.Save(Path.Combine("app", "zBinaries"), 0, "Reception", "Consultation Room");
        PlayerData saved = game.Player(game.Binaries(".Shader15"));
        // A save from the previous year must still earn only the capped amount.
        saved.year--;
        File.WriteAllText(game.Binaries(".Shader15"), JsonUtility.ToJson(new PlayerJsonWrapper { playerData = saved }, true));
        using (Game.StartTimeServer().Server)
        {
            // The notification is off after the start, and pausing and resuming has to bring it up
            // with the earnings.
            string shown = game.Run(2, "wait 0.1", "show FocusNotificationCanvas", "pause", "resume", "wait 0.1", "show FocusNotificationText");
            Assert.Contains("FocusNotificationCanvas: inactive", shown);
            Assert.Contains("earned <color=#EDAB50FF>$300</color>", shown);
        }
    }

    [Fact]
    public void TheTimeIsSavedAgainEveryTwoMinutes()
    {
        using (Game.StartTimeServer().Server)
        {
            game.Run(1, "load 2", "wait 0.1");
            PlayerData player = Object.FindObjectOfType<SaveLoadData>().playerData;
            // Changing only the copy in memory shows whether the periodic time refresh has run
            // yet.
            player.hour = 99;
            game.More("wait 119");
            // At 119 seconds the refresh has not run.
            Assert.Equal(99, player.hour);
            game.More("wait 1");
            // At 120 seconds the current server hour is written to the save file.
            Assert.Equal(DateTime.Now.Hour, game.Player(game.Persistent(".Shader15")).hour);
        }
    }
}
