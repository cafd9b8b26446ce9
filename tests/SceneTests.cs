/*
 * Drives the game's scenes through scripted command lists, then checks the text that comes back
 * and the objects looked up afterwards. Each test calls game.Run with a starting scene index and
 * commands such as show, wait, tap, load, or an object name followed by a method. It then searches
 * the returned text with substring asserts, and game.More continues the same session. Static
 * values such as FloorDataHandler.currentFloorSelected and QualitySettings are set before Run so
 * the scene starts from them.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// xUnit builds a new instance of the class for each test, so every test gets its own Game.
    /// </summary>
    readonly Game game = new Game();

    [Fact]
    public void VersionCheckShowsItsTextThenLoadsTheTitle()
    {
        // The title text is missing after 2.4 seconds but present 0.2 seconds later, which pins
        // the switch to that window.
        string shown = game.Run(0, "show VersionCheckerText", "wait 2.4", "show VersionControlText", "wait 0.2", "show VersionControlText");
        Assert.Contains("text \"Checking version.\"", shown);
        Assert.Contains("VersionControlText: no such object", shown);
        Assert.Contains("text \"Version 1.0.0\"", shown);
    }

    [Fact]
    public void ClosingTheVersionErrorBoxLoadsTheTitle()
    {
        // Closing the box must remove it and still reach the title, the same as the timed path.
        string shown = game.Run(0, "ErrorPopupBox SetActive true", "VersionControlHandler CloseErroBox", "show ErrorPopupBox", "show VersionControlText");
        Assert.Contains("ErrorPopupBox: no such object", shown);
        Assert.Contains("text \"Version 1.0.0\"", shown);
    }

    [Fact]
    public void TitleShowsTheVersionAndTheGameSavesAsMobile()
    {
        Assert.Contains("text \"Version 1.0.0\"", game.Run(1, "show VersionControlText", "load 2"));
        // Loading scene 2 from the title must write the persistent save file.
        Assert.True(System.IO.File.Exists(game.Persistent(".Shader15")));
    }

    [Fact]
    public void GameSettingsTurnOffVSyncAndAntiAliasingAndOutliveSceneLoads()
    {
        // These start from non-default values, so the final assert proves that GameSettings
        // changed them rather than finding them already set.
        QualitySettings.vSyncCount = 1;
        QualitySettings.antiAliasing = 2;
        Application.targetFrameRate = -1;
        // GameSettings is still active after scene 1 loads, which shows it outlives the scene
        // change.
        Assert.Contains("GameSettings: active", game.Run(0, "load 1", "show GameSettings"));
        Assert.Equal((0, 0, 60), (QualitySettings.vSyncCount, QualitySettings.antiAliasing, Application.targetFrameRate));
    }

    [Fact]
    public void LiftCarriesThePatientToTheSelectedFloorAndBack()
    {
        // This is static, so it must be set before Run for the lift to head to floor 2.
        FloorDataHandler.currentFloorSelected = 2;
        // The first trip opens the lift, shows the stretcher carrying the patient and closes at
        // height 3.375.
        string shown = game.Run(2, "AnimationObserver AlertObservers LiftOpenDone", "show ParamedicStretcher", "AnimationObserver AlertObservers LiftCloseDone", "show Lift");
        Assert.Contains("sprite Patient", shown);
        Assert.Contains("last trigger FadeIn", shown);
        Assert.Contains("position (-1.5, 3.375, 0)", shown);

        // Continuing the same session, the return trip fades the floor box to alpha 0, runs
        // FadeOut and brings the lift back to height 0.
        shown = game.More("AnimationObserver AlertObservers LiftOpenDone", "show FloorBox", "show ParamedicStretcher", "AnimationObserver AlertObservers PopFloorBoxPopDone",
            "AnimationObserver AlertObservers LiftCloseDone", "show Lift", "show LiftMenu");
        Assert.Contains("colour RGBA(1.000, 1.000, 1.000, 0.000)", shown);
        Assert.Contains("last trigger FadeOut", shown);
        Assert.Contains("position (-1.5, 0, 0)", shown);
        Assert.Contains("LiftMenu: inactive", shown);
        // The floor text ends black, and the reskin animation is switched off once the ride is
        // over.
        Assert.Equal(new Color(0, 0, 0, 1), Game.Find<TextMeshProUGUI>("FloorText").color);
        Assert.False(Game.Find<LiftReSkinAnimation>("AnimationObserver").enabled);
    }

    [Fact]
    public void RoomBuildingShowsTheFingerAndStarsPlaysTheSoundAndEnds()
    {
        // Floor 1 selects the room objects named 1, Room1 and Stars1.
        FloorDataHandler.currentFloorSelected = 1;
        // The object named 1 receives FinishBuilding three times: to start, to play the sound and
        // to finish.
        string shown = game.Run(2, "show Stars1", "1 FinishBuilding Start Building room", "show Finger", "1 FinishBuilding PlayCompleteBuildSFX",
            "1 FinishBuilding Finish building room", "show Stars1", "show 1");
        Assert.Contains("Stars1: inactive", shown);
        Assert.Contains("Sound: BuildRoomCompleteSFX", shown);
        Assert.Contains("Stars1: active", shown);
        // The stars are inactive before building and active after, while object 1 is gone once the
        // room is finished.
        Assert.Contains("1: no such object", shown);
        // The finger is placed exactly on the room being built.
        Assert.Equal(GameObject.Find("Room1").transform.position, GameObject.Find("Finger").transform.position);
    }

    [Fact]
    public void BackgroundIsDayOrNight()
    {
        // Either background is accepted, because which one shows depends on the clock when the
        // test runs.
        Assert.Matches("sprite (Day|Night)BG", game.Run(2, "show GameBG"));
    }

    [Fact]
    public void WhiteLoadFilterFadesInThenHides()
    {
        game.Run(2, "wait 0.5");
        // After 0.5 seconds the white filter is near half alpha; the 0.45 to 0.55 range leaves
        // room for frame timing.
        float alpha = Game.Find<UnityEngine.UI.Image>("LoadFilterWhite").color.a;
        Assert.InRange(alpha, 0.45f, 0.55f);
        // By 1.1 seconds in total the fade is over and the filter is switched off.
        Assert.Contains("LoadFilterWhite: inactive", game.More("wait 0.6", "show LoadFilterWhite"));
    }

    [Fact]
    public void TapMovesTheEffectToThePoint()
    {
        // A tap at screen point (120, 340) should move the effect there and fire its TapClick
        // trigger.
        string shown = game.Run(2, "tap 120 340", "show TouchScreenClickController");
        Assert.Contains("position (120, 340, 0)", shown);
        Assert.Contains("last trigger TapClick", shown);
    }

    [Fact]
    public void StaffObtainedClosesOnATapOnceItsAnimationHasFinished()
    {
        // The first tap comes before the animation is marked finished and must leave the canvas
        // open. The second tap, after EnableClosingStaffObtainedCanvas, closes it with the cancel
        // sound.
        string shown = game.Run(2, "TapToDisableGamobject SetActive true", "tap 5 5", "show TapToDisableGamobject",
            "TapToDisableGamobject EnableClosingStaffObtainedCanvas", "tap 5 5", "show TapToDisableGamobject", "show HireStaffAnimation");
        Assert.Contains("TapToDisableGamobject: active", shown);
        Assert.Contains("Sound: CancelMenuSFX", shown);
        Assert.Contains("TapToDisableGamobject: inactive", shown);
        Assert.Contains("HireStaffAnimation: inactive", shown);
        // Closing resets the flag, so the next staff animation has to finish again before a tap
        // can close it.
        Assert.False(Game.Find<HireStaffAnimationController>("HireStaffAnimationController").animationIsFinished);
    }
}
