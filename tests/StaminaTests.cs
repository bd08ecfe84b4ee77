/*
 * Tests stamina: spending it to start a level, the no-stamina pop-up whose reward adds five,
 * regaining it from server time after closing or pausing, the menu count and countdown, and the
 * first-clear reward. Values are read back from the "Stamina" player pref and from the FreeToPlay
 * component, and server time comes from the fake server's Clock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ShopScene;

/// <summary>Job 13: stamina (FreeToPlay regeneration by server time, the no-stamina pop-up and its rewarded ad, ShowReminder).</summary>
public class StaminaTests : GameTest
{
    const string Me = "123456789";

    [Fact]
    public void Job13_OutOfStaminaAWatchedAdGivesFiveAndTheLevelStarts()
    {
        Prefabs();
        LevelScene.AfterMenu(server, Me, stamina: 3);
        var l = LevelScene.Play("Baby2", LevelExtras);
        Host.RunUntil(() => l.Roll != null && l.TextNext.text != "", 300);
        l.Points.NextSceneGo();
        // The level is entered and the ready screen is up, so the tap after 0.6 s tries to start
        // it with only 3 stamina.
        Host.RunUntil(() => l.Points.ready.activeSelf, 600);
        Host.RunFor(0.6f);
        LevelScene.Tap();
        Assert.True(Host.RunUntil(() => GameObject.Find("NoStaminaPopUp") != null, 60));

        GameObject.Find("NoStaminaPopUp").GetComponent<ReviewScript>().PlusViis();
        Host.RunFor(1);
        // 3 + 5 from the pop-up gives 8, and starting the level below takes 5, leaving 3.
        Assert.Equal(8, PlayerPrefs.GetInt("Stamina"));
        Assert.Null(GameObject.Find("NoStaminaPopUp"));
        Assert.True(l.Points.Paused);              // the pop-up came over the pause menu
        l.Points.StartGoBack();                    // the pause menu's resume
        Host.RunFor(0.5f);
        LevelScene.Tap();
        Assert.True(Host.RunUntil(() => l.Move.movementon, 600));
        Assert.Equal(3, PlayerPrefs.GetInt("Stamina"));
        Assert.Equal("3", l.Points.stamina.GetComponent<Text>().text);
        Assert.Empty(Host.Exceptions);
    }

    // One point per five minutes of server time since the app was closed (or paused), up to 50.
    [Theory]
    [InlineData(false, 20, 23, 24)]
    [InlineData(false, 48, 60, 50)]
    [InlineData(true, 20, 17, 23)]
    [InlineData(true, 49, 30, 50)]
    public void StaminaComesBackWithServerTime(bool paused, int stamina, int minutes, int expected)
    {
        DateTime now = DateTime.Now;
        // The lambda captures the local now, so reassigning it during the pause moves server time.
        // Without a pause, the clock is already ahead when the menu loads.
        server.Clock = () => now.AddMinutes(paused ? 0 : minutes);
        var store = LevelScene.AfterMenu(server, Me, stamina: stamina);
        if (paused)
        {
            Host.Build(() => Go("Ads").AddComponent<Ads>());
            Host.Pause(true);
            // Example: paused with 20 stamina and 17 minutes gives 17 / 5 = 3 points, so 23. 48 +
            // 60 / 5 would be 60 and is capped at 50.
            now = now.AddMinutes(minutes);
            Host.Pause(false);
            Settle();
        }
        Assert.Equal(expected, store.GetComponent<FreeToPlay>().stamina);
        Assert.Equal(expected, PlayerPrefs.GetInt("Stamina"));
    }

    [Theory]
    [InlineData(30, "30/50", "4:5")]
    [InlineData(50, "50/50", "")]
    public void TheMenuShowsStaminaAndTheTimeToTheNextPoint(int stamina, string count, string countdown)
    {
        // Both saved times are the current time, so the countdown starts from a full five minutes.
        PlayerPrefs.SetString("LopetusAika", DateTime.Now.ToString());
        PlayerPrefs.SetString("AloitusAika", DateTime.Now.ToString());
        PlayerPrefs.SetInt("Stamina", stamina);
        var menu = Menu(server);
        Host.RunFor(1);
        Assert.Equal(count, menu.stamina.text);
        Assert.StartsWith(countdown, TextOf("StaminaReminder"));
        // After one second the text starts with "4:5" and is four characters long, and it is empty
        // at 50.
        Assert.Equal(countdown == "" ? 0 : 4, TextOf("StaminaReminder").Length);
    }

    // The boss's magpie (HeavyBallero), only as far as a level start calls it: it waits here.
    static void MagpieAtRest()
    {
        var m = LevelScene.Go("Harakanliikutin", null, "HeavyBallero").AddComponent<HarakanLiikuttaja>();
        // Disabled so that it stays still during a level start.
        m.enabled = false;
        m.harakka1 = LevelScene.Go("Harakka", m.gameObject);
        m.harakka1.AddComponent<Animator>();
        LevelScene.Sound(m.harakka1);
    }

    [Theory]
    [InlineData("Baby3", 2, 18)]
    [InlineData("ChildBoss", 18, 20)]
    public void AFirstClearGivesThreeStaminaFiveInABossLevel(string scene, int levelselect, int expected)
    {
        LevelScene.AfterMenu(server, Me, levelselect: levelselect, stamina: 20);
        var l = LevelScene.Play(scene, s => MagpieAtRest());
        l.StartPlaying();
        // Starting the level takes 5 of the 20 stamina. A first clear then adds 3 (18), or 5 in
        // ChildBoss (20).
        Assert.Equal(15, PlayerPrefs.GetInt("Stamina"));
        Host.RunFor(1);
        LevelScene.Touch(l.Bottle);
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("Stamina") != 15, 1500));
        Assert.Equal(expected, PlayerPrefs.GetInt("Stamina"));
        Assert.Empty(Host.Exceptions);
    }
}
