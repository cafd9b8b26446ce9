/*
 * Runs the game through Game, each time on a new temporary data folder, and checks its saves. The
 * tests cover where saves go and how many copies there are, what becomes of a new, old or
 * unreadable save, spending blueprints on a ward, the floor price, and a JSON round trip of event
 * data.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own data folder.
    /// </summary>
    readonly Game game = new Game();

    [Fact]
    public void NewGameSavesThreeFloorsAndABlueprintForEachRoom()
    {
        game.Run(1, "load 2");
        PlayerData player = game.Player(game.Persistent(".Shader15"));
        Assert.Equal(new[] { "EmptyFloor", "EmptyFloor", "Construction" }, player.floors.Select(floor => floor.room.roomName));
        Assert.Equal((10000, 52, 1f, 1f), (player.floorPrice, player.staffSlots, player.sfxVolume, player.bgmVolume));
        // Each entry reads name amount/cost. Reception starts at 3 of 3 and every other blueprint
        // at 0, giving eleven entries in this fixed order.
        Assert.Equal(new[] { "Reception 3/3", "Consultation Room 0/3", "X-Ray Room 0/5", "Operating Theatre 0/8", "Pharmacy 0/3", "Cafeteria 0/5", "Gift Shop 0/8",
            "Break Room 0/3", "Doctors Lounge 0/5", "Nurse Station 0/5", "Ultimate Break Room 0/5" },
            player.roomBlueprint.Select(blueprint => blueprint.blueprintName + " " + blueprint.blueprintAmount + "/" + blueprint.costToBuild));
    }

    [Fact]
    public void OldPlayerDataIsMovedAndLoadedAsItIsWithTheUltimateBreakRoomAdded()
    {
        game.Save("persistent", 0, "Reception");
        // The rename leaves the only save under the name PlayerData.json. The run must take that
        // file away and still load its 500 money and single Reception floor.
        File.Move(game.Persistent(".Shader15"), game.Persistent("PlayerData.json"));
        game.Run(1, "load 2");
        Assert.False(File.Exists(game.Persistent("PlayerData.json")));
        PlayerData player = Object.FindObjectOfType<SaveLoadData>().playerData;
        Assert.Equal((500, "Reception"), (player.money, player.floors.Single().room.roomName));
        // Save wrote only the two ward blueprints, so loading must append Ultimate Break Room as
        // the third, with cost 5.
        Assert.Equal(new[] { "Male Ward", "Female Ward", "Ultimate Break Room" }, player.roomBlueprint.Select(blueprint => blueprint.blueprintName));
        Assert.Equal(5, player.roomBlueprint[2].costToBuild);
    }

    [Fact]
    public void AnUnreadableSaveIsKeptAndANewGameBegins()
    {
        Directory.CreateDirectory(Path.Combine(game.data, "persistent"));
        // This text is not JSON. The run must keep it in .Shader15.bak and write a new three-floor
        // save in its place.
        File.WriteAllText(game.Persistent(".Shader15"), "not a save");
        game.Run(1, "load 2");
        Assert.Equal("not a save", File.ReadAllText(game.Persistent(".Shader15.bak")));
        Assert.Equal(3, game.Player(game.Persistent(".Shader15")).floors.Count);
    }

    [Fact]
    public void OffMobileTheSaveLivesInZBinaries()
    {
        // Run resets isMobile to false, and starting straight at scene 2 must put the save under
        // app/zBinaries, with none in persistent.
        game.Run(2);
        Assert.True(File.Exists(game.Binaries(".Shader15")));
        Assert.False(File.Exists(game.Persistent(".Shader15")));
    }

    [Fact]
    public void OnMobileCopiesOfTheSaveAreWritten()
    {
        game.Run(1, "load 2");
        string save = File.ReadAllText(game.Persistent(".Shader15"));
        // Range(0, 4) yields copies 0 to 3 and Range(17, 33) yields 17 to 49, each equal to
        // .Shader15, while .Shader16 must not exist.
        foreach (int i in Enumerable.Range(0, 4).Concat(Enumerable.Range(17, 33))) Assert.Equal(save, File.ReadAllText(game.Persistent(".Shader" + i)));
        Assert.False(File.Exists(game.Persistent(".Shader16")));
        // The ? matches one character, and GetFiles searches app itself but not its subfolders, so
        // exactly one such copy must be there.
        Assert.Equal(save, File.ReadAllText(Directory.GetFiles(Path.Combine(game.data, "app"), ".Shader?").Single()));
    }

    [Fact]
    public void CachesHoldTheirDataAndVenusIsInNoHireableList()
    {
        game.Run(2);
        SOCacheLoader cache = Object.FindObjectOfType<SOCacheLoader>();
        Assert.Equal(new[] { "Adam", "Walter", "Florence", "Grace", "Nova" }, cache.allSoCache.Select(staff => staff.staffName));
        Assert.Equal(new[] { "Walter" }, cache.miscSoCache.Select(staff => staff.staffName));
        Assert.Equal(new[] { 11, 1, 1, 1 }, new Object[][] { cache.roomSoCache, cache.doctorSOCache, cache.playerMilestoneSoCache, cache.letterSoCache }.Select(list => list.Length));
        Assert.Equal(2, cache.patientLiftSprites.Length);
    }

    [Fact]
    public void BuildingAWardSpendsItsBlueprintsAndClosesTheMenu()
    {
        game.Save("persistent", 0, "Reception");
        // Set beforehand so that the final check shows the build cleared it.
        BitBenderGames.TouchInputController.isInMenu = true;
        // Save gave Male Ward 4 blueprints and Female Ward 1, each costing 3. Building a Male Ward
        // must spend 3 and leave 1, and the ward file must hold that ward with floor price 5000.
        string shown = game.Run(1, "load 2", "BottomMenuCanvas SetActive false", "QuestIcons SetActive false", "BuildWardRoomMenuControlHandler SetActive true",
            "show Male Ward Amount", "show Female Ward Amount", "BuildWardRoomMenuControlHandler MaleWardButton", "BuildWardRoomMenuControlHandler BuildRoomButton",
            "show BuildWardRoomMenuControlHandler", "show BottomMenuCanvas", "show QuestIcons");
        Assert.Contains("text \"4/3\"", shown);
        Assert.Contains("text \"1/3\"", shown);
        Assert.Contains("BuildWardRoomMenuControlHandler: inactive", shown);
        Assert.Contains("BottomMenuCanvas: active", shown);
        Assert.Contains("QuestIcons: active", shown);
        Assert.False(BitBenderGames.TouchInputController.isInMenu);
        Assert.Equal(1, game.Player(game.Persistent(".Shader15")).roomBlueprint[0].blueprintAmount);
        WardData wards = JsonUtility.FromJson<WardData>(File.ReadAllText(game.Persistent(".Shader14")));
        Assert.Equal(("Male Ward", 5000), (wards.wards.Single().roomName, wards.floorPrice));
    }

    [Fact]
    public void TooFewBlueprintsBuildNoWard()
    {
        game.Save("persistent", 0, "Reception");
        // Female Ward has 1 of the 3 it needs, so the popup shows the error and the menu stays
        // open. The amount also stays 1, and no ward file is written.
        string shown = game.Run(1, "load 2", "BuildWardRoomMenuControlHandler SetActive true", "BuildWardRoomMenuControlHandler FemaleWardButton",
            "BuildWardRoomMenuControlHandler BuildRoomButton", "show PopupError", "show BuildWardRoomMenuControlHandler");
        Assert.Contains("text \"Not enough Female Ward blueprint.\"", shown);
        Assert.Contains("BuildWardRoomMenuControlHandler: active", shown);
        Assert.Equal(1, Object.FindObjectOfType<SaveLoadData>().playerData.roomBlueprint[1].blueprintAmount);
        Assert.False(File.Exists(game.Persistent(".Shader14")));
    }

    [Fact]
    public void FloorPriceIsFlatUpToFloorNineThenFollowsTheFormula()
    {
        // Save writes eleven Reception floors at price 10000. SetNewFloorPrice must make that
        // 31500, while CheckFloorPrice gives 5000 at 9 and 13000 at 10.
        game.Save("persistent", 0, Enumerable.Repeat("Reception", 11).ToArray());
        game.Run(1, "load 2", "Variables SetNewFloorPrice");
        Assert.Equal(31500, game.Player(game.Persistent(".Shader15")).floorPrice);
        Variables variables = Object.FindObjectOfType<Variables>();
        Assert.Equal((5000, 13000), (variables.CheckFloorPrice(9), variables.CheckFloorPrice(10)));
    }

    [Fact]
    public void EventDataGoesToJsonAndBackUnchanged()
    {
        EventData eventData = new EventData { eventCurrency = 7, enableEventNotification = true };
        eventData.eventItems.Add(new EventItem(1, "Blueprint pack", 2, 30, 5, 100, 1, 2, "Male Ward", 3, 1));
        string json = JsonUtility.ToJson(new EventJsonWrapper { eventData = eventData }, true);
        // Writing, reading and writing again must give identical text, so no field of EventData or
        // EventItem may change along the way.
        Assert.Equal(json, JsonUtility.ToJson(JsonUtility.FromJson<EventJsonWrapper>(json), true));
        Assert.Equal("Male Ward", JsonUtility.FromJson<EventJsonWrapper>(json).eventData.eventItems.Single().blueprintName);
    }
}
