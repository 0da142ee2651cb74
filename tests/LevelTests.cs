/*
 * Checks the in-level flow of the bus game through scripted player commands: loading, the start
 * state of the chosen bus, timers and hints, pick-ups, wall hits, drop-offs, in-game buttons and
 * time formatting. Each test first calls Start, which sets the bus index, level number and a total
 * score of 1000 in prefs and then loads MainScene. Scene objects are fetched with Find after
 * loading. Commands run in order through Do, so each assertion sees the state left after the waits
 * and drives before it.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void LoadingHandsOnToTheLevel()
    {
        // The Loading scene must move on to MainScene on its own, with no wait command.
        Do("pref LevelNumber 1", "load Loading");
        Assert.Equal("MainScene", Engine.Scene);
    }

    [Fact]
    public void LevelStartsOnTheChosenBusWithItsTimerAndHints()
    {
        Start(1, 1);
        var game = Find<GameController>();
        var selection = Find<BusSelection>();
        var bus = Find<BsController>();
        var arrow = bus.GetComponentInChildren<LookAt>();
        // PlayerIndex 1 leaves only the second bus active, and that bus is the one the camera
        // follows and the one carrying BsController.
        Assert.Equal(new[] { false, true }, selection.Bus.Select(b => b.activeSelf));
        Assert.Same(selection.Bus[1].transform, game.rcc_cam.playerCar);
        Assert.Same(selection.Bus[1], bus.gameObject);
        Assert.Equal(bus._busPos[0].transform.position, bus.transform.position);
        // Only the first pick-up point is lit at start, no drop point is lit, and only the first
        // group of students is shown.
        Assert.Equal(new[] { true, false, false }, arrow._PickParkings.Select(p => p.gameObject.activeSelf));
        Assert.All(arrow._DropParkings, d => Assert.False(d.gameObject.activeSelf));
        Assert.Equal(new[] { true, false, false }, game._Students.Select(s => s.activeSelf));
        Assert.Equal("01:00", game.timeText.text);
        // Hint timeline from level start: at 6 s the hint window copies the first align text into
        // the second; by 8 s it is hidden; the time hint shows at 11 s and is gone by 14 s.
        Do("wait 6");
        Assert.Equal((game.AlignText[0].text, true), (game.AlignText[1].text, game.HintWindow.activeSelf));
        Do("wait 2");
        Assert.Equal((false, false), (game.HintWindow.activeSelf, game.TimeHint.activeSelf));
        Do("wait 3");
        Assert.True(game.TimeHint.activeSelf);
        Do("wait 3");
        Assert.False(game.TimeHint.activeSelf);

        // On level 2 the time hint must not have appeared after 11 s.
        Start(2);
        Do("wait 11");
        Assert.False(Find<GameController>().TimeHint.activeSelf);
    }

    [Fact]
    public void RunningOutOfTimeShowsTheFailScreen()
    {
        Start(1);
        var game = Find<GameController>();
        // The level starts at "01:00", so nothing fails at 59 s but the fail screen is up by 62 s,
        // keeping the score of 1000 set by Start.
        Do("wait 59");
        Assert.False(game.LevelFailCanvas.gameObject.activeSelf);
        Do("wait 3");
        Assert.Equal((true, "1000"), (game.LevelFailCanvas.gameObject.activeSelf, game.levelFailScore.text));
    }

    [Fact]
    public void PickUpOpensTheDoorBoardsTheStudentsAndFreesTheBus()
    {
        Start(1);
        var bus = Find<BsController>();
        var arrow = bus.GetComponentInChildren<LookAt>();
        var body = bus.GetComponent<Rigidbody>();
        var doorway = door.instance.GetComponent<Animator>();
        // Driving to the second stop first is ignored: the progress bar stays empty and the second
        // pick-up point stays off.
        Do("drive Stop2", "wait 3");
        Assert.Equal((0f, false), (bus.pbar.fillAmount, arrow._PickParkings[1].gameObject.activeSelf));
        // About 1.9 s after reaching the first stop the bus is frozen, the door is open, the front
        // camera replaces the follow camera, and the arrow points to the next stop along +x.
        Do("drive Stop1", "wait 1.9");
        Assert.Equal((RigidbodyConstraints.FreezeAll, "Open"), (body.constraints, doorway.state));
        Assert.Equal((true, false), (bus.frontCam.enabled, bus.rccCam.enabled));
        Assert.Equal(new[] { false, true, false }, arrow._PickParkings.Select(p => p.gameObject.activeSelf));
        Assert.True(arrow.transform.forward.x > 0.99f);
        // Four seconds later the boarding students are gone and the bus, door and cameras are back
        // to driving state.
        Do("wait 4");
        Assert.Null(Find<CevillionControl>());
        Assert.Equal((RigidbodyConstraints.None, "Close"), (body.constraints, doorway.state));
        Assert.Equal((false, true), (bus.frontCam.enabled, bus.rccCam.enabled));
    }

    [Fact]
    public void WallHitsCostHealthAndScoreAndTheEighthFails()
    {
        Start(1);
        var bus = Find<BsController>();
        var game = Find<GameController>();
        // Reaching the first student costs no health or score; only wall hits do.
        Do("drive Student1a");
        Assert.Equal((1f, 1000), (bus.hBar.fillAmount, game.totalScore));
        // Each hit is one drive to the yard and then to the wall, taking 0.05 health and 50 score;
        // the penalty label is hidden again after 1.1 s.
        Do("drive Yard", "drive Wall");
        Assert.Equal((0.95f, 950, true), (bus.hBar.fillAmount, game.totalScore, bus.colusionScore.gameObject.activeSelf));
        Do("wait 1.1");
        Assert.False(bus.colusionScore.gameObject.activeSelf);
        // Hits two to seven leave the level running; the eighth shows the fail screen, freezes the
        // bus and drops the time scale to 0.0001.
        for (int hit = 2; hit <= 7; hit++) Do("drive Yard", "drive Wall");
        Assert.False(game.LevelFailCanvas.gameObject.activeSelf);
        Do("drive Yard", "drive Wall", "wait 1.1");
        Assert.True(game.LevelFailCanvas.gameObject.activeSelf);
        Assert.Equal((RigidbodyConstraints.FreezeAll, 0.0001f), (bus.GetComponent<Rigidbody>().constraints, Time.timeScale));
    }

    [Theory]
    [InlineData(1, 0, 3)]
    [InlineData(2, 1, 4)]
    public void DropOffAtTheLevelsSchoolLevelsUp(int level, int bus, int dropped)
    {
        Start(level, bus);
        // Two stops with six-second waits board both groups, after which only this level's drop
        // point is lit.
        Do("drive Stop" + level, "wait 6", "drive Stop" + (level + 1), "wait 6");
        var driver = Find<BsController>();
        var arrow = driver.GetComponentInChildren<LookAt>();
        var school = arrow._DropParkings[level - 1];
        Assert.Equal(new[] { level == 1, level == 2 }, arrow._DropParkings.Select(d => d.gameObject.activeSelf));
        var way = school.position - arrow.transform.position;
        // Scaling by the inverse magnitude gives the unit direction to the school, which must
        // match the arrow's forward within 0.01.
        Assert.True(Vector3.Distance(way * (1 / way.magnitude), arrow.transform.forward) < 0.01f);
        Do("drive School" + level, "wait 1");
        Assert.Equal("Open", driver.GetComponentInChildren<door>().GetComponent<Animator>().state);
        var walking = GameObject.FindGameObjectsWithTag("DropCivilian");
        // Level 1 with bus 0 drops three walkers and level 2 with bus 1 drops four, each tagged
        // DropCivilian and walking.
        Assert.Equal(dropped, walking.Length);
        Assert.All(walking, w => Assert.Equal("Walk", w.GetComponent<Animator>().state));
        Do("wait 6");
        var game = Find<GameController>();
        // After six more seconds the level-up screen shows "1780" and the saved total becomes 2010
        // from the 1000 set by Start.
        Assert.Equal((true, "1780", 2010), (game.LevelUpCanvas.gameObject.activeSelf, game.lavelUpScore.text, PlayerPrefs.GetInt("TotalScore")));
        Assert.True(driver.frontCam.GetComponent<CameraRotate>().enabled);
        Assert.True(Math.Abs(driver.frontCam.transform.position.x - driver.transform.position.x) > 0.5f);
    }

    [Fact]
    public void InGameButtonsPauseRestartLeaveAndCloseHints()
    {
        Start(1);
        var gui = Find<GuiControl>();
        var bus = Find<BsController>();
        var car = bus.GetComponent<RCC_CarControllerV3>();
        // The GuiControl pause sets the time scale to 0.00001 and disables the car controller, so
        // a drive leaves the bus at its start position.
        Do("click GuiControl.Pause", "drive Yard");
        Assert.Equal((true, false, 0.00001f), (gui.pausWindow.activeSelf, car.enabled, Time.timeScale));
        Assert.Equal(bus._busPos[0].transform.position, bus.transform.position);
        Do("click GuiControl.Resume");
        Assert.Equal((false, true, 1f), (gui.pausWindow.activeSelf, car.enabled, Time.timeScale));
        // Restart reloads the scene, so the bus and timer are fetched again; one second later the
        // timer reads "00:59".
        Do("drive Yard", "click GuiControl.Pause", "click GuiControl.Restart", "wait 1");
        bus = Find<BsController>();
        Assert.Equal(bus._busPos[0].transform.position, bus.transform.position);
        Assert.Equal((1f, "00:59"), (Time.timeScale, Find<GameController>().timeText.text));
        Do("click GuiControl.HintWindow_remove", "wait 11");
        gui = Find<GuiControl>();
        Assert.Equal((false, true), (gui.hintWindow.activeSelf, gui.TimeHint.activeSelf));
        Do("click GuiControl.TimeHintWindow_remove");
        Assert.False(gui.TimeHint.activeSelf);

        Start(1);
        // The GameController pause also hides the hint window and uses a time scale of 0.0001.
        Do("click GameController.Pause");
        Assert.Equal((false, 0.0001f), (Find<GameController>().HintWindow.activeSelf, Time.timeScale));
        // Leaving for level selection stores 3 as CurrentLevel.
        Do("click GuiControl.lavelSlection");
        Assert.Equal((3, "LevelSelection"), (PlayerPrefs.GetInt("CurrentLevel"), Engine.Scene));
        foreach (var button in new[] { "MainMenu", "HomeButton" })
        {
            Start(1);
            Do("click GuiControl." + button);
            Assert.Equal("MainMenu", Engine.Scene);
        }
    }

    [Fact]
    public void LevelManagerSetsTheCurrentLevelBackToOne()
    {
        // A stale CurrentLevel of 3 must be reset to 1 when level 1 loads.
        Do("pref CurrentLevel 3");
        Start(1);
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("CurrentLevel"), Find<LavelManager>().IndexLevel));
    }

    [Fact]
    public void TimeFormatsWithHoursWithMinutesAndUnderAMinute()
    {
        Start(1);
        var game = Find<GameController>();
        // 3725 s is 1 h 2 min 5 s; 125.4 s drops the fraction to 2 min 5 s with no hour field; 42
        // s keeps a zero minute.
        Assert.Equal("01:02:05", game.convertToHHMMSS(3725));
        Assert.Equal("02:05", game.convertToHHMMSS(125.4f));
        Assert.Equal("00:42", game.convertToHHMMSS(42));
    }
}
