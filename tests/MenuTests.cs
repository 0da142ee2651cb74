/*
 * Checks the main menu: its opening state, staged buttons and camera move, and the volume, exit,
 * rate, store, quit and play buttons. Each test loads MainMenu through Do and reads the GameStart
 * component found in the scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Reports which of the three menu buttons are showing, in the order volume, rate, more.
    /// </summary>
    static bool[] Buttons(GameStart menu) =>
        new[] { menu.vol, menu.rate, menu.mor }.Select(b => b.gameObject.activeSelf).ToArray();

    [Fact]
    public void MenuOpensWithScoreButtonsOneByOneAndAMovingCamera()
    {
        // A near-zero time scale set before loading shows that the menu sets it back to 1.
        Time.timeScale = 0.0001f;
        Do("pref TotalScore 1200", "load MainMenu");
        var menu = Find<GameStart>();
        Assert.Equal(("1200", 1f, false), (menu.Scoretxt.text, Time.timeScale, menu.ExitWind.activeSelf));
        Assert.Equal(new[] { true, false, false }, Buttons(menu));
        // The buttons appear one at a time: the first at load, the second by 0.7 s, the third by
        // 1.2 s.
        Do("wait 0.7");
        Assert.Equal(new[] { true, true, false }, Buttons(menu));
        Do("wait 0.5");
        Assert.Equal(new[] { true, true, true }, Buttons(menu));
        var start = menu.cam.transform.position;
        // The camera is still moving at 18 s and has stopped by 19 s.
        Do("wait 18");
        Assert.NotEqual(start, menu.cam.transform.position);
        Do("wait 1");
        var stopped = menu.cam.transform.position;
        Do("wait 1");
        Assert.Equal(stopped, menu.cam.transform.position);
    }

    [Fact]
    public void MenuButtonsMuteAskBeforeExitOpenTheStoreQuitAndPlay()
    {
        // Console output is captured so the store-opening lines can be counted.
        var said = new StringWriter();
        Console.SetOut(said);
        Do("load MainMenu", "click GameStart.Volume_Button");
        var menu = Find<GameStart>();
        var icon = menu.VolumeButton.GetComponent<Image>();
        Assert.Equal((0f, menu.VolumeOff), (AudioListener.volume, icon.sprite));
        Do("click GameStart.Volume_Button");
        Assert.Equal((1f, menu.VolumeOnB), (AudioListener.volume, icon.sprite));
        Do("key Escape");
        Assert.True(menu.ExitWind.activeSelf);
        Do("click GameStart.ExitLater");
        Assert.False(menu.ExitWind.activeSelf);
        // RateLater opens the exit window too.
        Do("click GameStart.RateLater");
        Assert.True(menu.ExitWind.activeSelf);
        Do("click GameStart.RateNow", "click GameStart.Rate", "click GameStart.More");
        Assert.False(menu.ExitWind.activeSelf);
        // RateNow and Rate open the same address and More opens another.
        var opened = said.ToString().Split('\n').Where(l => l.StartsWith("Opens https://")).ToArray();
        Assert.Equal(3, opened.Length);
        Assert.Equal(opened[0], opened[1]);
        Assert.NotEqual(opened[1], opened[2]);
        Do("click GameStart.ExitNow");
        Assert.True(Engine.Stopped);
        // PlayLevel loads the InAppPurchase scene, not a level.
        Do("click GameStart.PlayLevel");
        Assert.Equal("InAppPurchase", Engine.Scene);
    }
}
