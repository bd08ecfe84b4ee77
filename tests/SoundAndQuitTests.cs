/*
 * Tests quitting (the back key and its exit dialog, exit answers, the close screen, letterboxing)
 * and sound (menu music carried into a level, the level music player kept across scenes, the
 * bottle sounds, the FPS display). Each test builds scene objects through Host and steps frames
 * before asserting. Static state such as SoundScript.instance and AlertDialog.Shown is cleared in
 * the constructor so one test cannot see another's player or dialog. On disposal, any script
 * exception or error log line fails the test.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static MenuExtrasTests;

/// <summary>Jobs 23 (quit) and 24 (music and sounds).</summary>
public class SoundAndQuitTests : GameTest, IDisposable
{
    void IDisposable.Dispose() // a script exception or logged error fails the test
    {
        // The lists are built with ToList before Dispose, so the check does not depend on Host
        // state after cleanup.
        var trouble = Host.Exceptions.Select(e => e.ToString()).Concat(Host.Log.Where(l => l.StartsWith("[Error]"))).ToList();
        // Dispose runs before the assertion so cleanup still happens when Assert.Empty throws.
        Dispose();
        Assert.Empty(trouble);
    }

    public SoundAndQuitTests()
    {
        // Both fields are static and would otherwise carry over from an earlier test in the same
        // process.
        SoundScript.instance = null;
        AlertDialog.Shown = null;
    }

    // ---- job 23: quit ----
    static Letterboxing CameraWithLetterboxing()
    {
        Letterboxing box = null;
        // The component is captured from inside the build callback so callers can drive it
        // directly, as ExitResult does.
        Host.Build(() => { MainCamera(); box = Camera.main.gameObject.AddComponent<Letterboxing>(); });
        return box;
    }

    [Fact]
    public void Back_key_asks_the_channel_sdk_and_its_exit_dialog_quits_on_confirm()
    {
        CameraWithLetterboxing();
        Host.Step();
        // The key stays down over four steps, so the Assert.Same below shows that a held key asks
        // only once.
        Input.SetKey(KeyCode.Escape, true);
        Host.Step();
        var dialog = AlertDialog.Shown; // the channel has no dialog of its own ("1"): the game shows one
        Host.Step(3);
        Input.SetKey(KeyCode.Escape, false);
        Assert.Same(dialog, AlertDialog.Shown); // held down: asked once

        // All four dialog texts are compared at once as a tuple.
        Assert.Equal(("退出游戏", "确定退出游戏?", "退出", "取消"), (dialog.title, dialog.message, dialog.positiveText, dialog.negativeText));
        Assert.False(Application.QuitCalled);
        dialog.PressPositive();
        Assert.True(Application.QuitCalled);
    }

    [Theory]
    [InlineData("{\"result\":\"0\",\"data\":\"true\"}", false, true)]
    [InlineData("{\"result\":\"0\",\"data\":\"false\"}", false, false)]
    [InlineData("{\"result\":\"1\",\"data\":\"\"}", true, false)] // cancel in the game's dialog
    public void Exit_answer_quits_only_when_confirmed(string answer, bool dialog, bool quits)
    {
        var box = CameraWithLetterboxing();
        // The answer goes straight to ExitResult: result "0" decides from data alone without a
        // dialog, while result "1" makes the game show its own dialog.
        box.ExitResult(answer);
        Assert.Equal(dialog, AlertDialog.Shown != null);
        // The null-conditional skips the press in cases without a dialog, and pressing negative is
        // the cancel that must not quit.
        AlertDialog.Shown?.PressNegative();
        Assert.Equal(quits, Application.QuitCalled);
    }

    [Fact]
    public void Close_game_screen_quits_on_a_tap()
    {
        Host.Build(() => Go("CloseGame").AddComponent<CloseGame>());
        Host.Step(3);
        Assert.False(Application.QuitCalled);
        Input.SetTouches(new Touch { phase = TouchPhase.Began });
        Host.Step();
        Assert.True(Application.QuitCalled);
    }

    [Theory]
    [InlineData(2220, 0.067568f, 0.864865f)] // wider: pillarboxed
    [InlineData(1920, 0f, 1f)]
    public void Letterboxing_keeps_the_view_at_16_9_and_moves_the_counter_on_a_2220_wide_screen(int width, float x, float w)
    {
        // At a height of 1080, 16:9 needs 1920 wide, so 2220 gives a view width of 1920/2220 ≈
        // 0.864865, centred at x = (1 − 0.864865)/2 ≈ 0.067568. A 1920-wide screen fills the whole
        // view.
        Screen.SetResolution(width, 1080, true);
        CameraWithLetterboxing();
        var counter = Go("Collectibles").AddComponent<RectTransform>();
        Host.Step();
        var rect = Camera.main.rect;
        // Rounding to six places keeps float noise from failing the exact tuple comparison.
        Assert.Equal((x, 0f, w, 1f), (MathF.Round(rect.x, 6), rect.y, MathF.Round(rect.width, 6), rect.height));
        // The counter is looked up by the name "Collectibles" and is moved only on the wider
        // screen.
        Assert.Equal(width == 2220 ? new Vector2(-198, -26) : Vector2.zero, counter.anchoredPosition);
    }

    // ---- job 24: music and sounds ----
    [Fact]
    public void Menu_music_lasts_into_a_level_goes_down_and_off_there_and_comes_back_in_the_menu()
    {
        var menu = new MenuScene();
        Host.StartScene("MainMenu");
        Host.Step();
        menu.nameField.text = "Matti";
        menu.menu.TimeToFinishName();
        // Entering a name and finishing it hides the overlay, after which the menu music object
        // exists.
        Host.RunUntil(() => !menu.overlay.activeSelf);
        var music = GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>();
        Assert.True(music.isPlaying);

        var level = LevelScene.Play("Baby1");
        Host.RunUntil(() => level.TextNext.text != "", 300);
        level.Points.NextSceneGo(); // "Play!": the page turns to the level
        // The same source must survive the scene change at a lowered volume, checked as exactly
        // 1/8, and then stop once the level is ready.
        Host.RunUntil(() => music.volume < 0.2f, 300);
        Assert.Same(music, GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>());
        Assert.True(music.isPlaying);
        Assert.Equal(1f / 8, music.volume);
        Host.RunUntil(() => level.Points.ready.activeSelf, 300);
        Assert.False(music.isPlaying);

        level.Points.StartGoToMenu();
        Host.RunUntil(() => SceneManager.GetActiveScene().name == "Levels1-6", 300);
        // Returning to the main menu keeps the same source and brings it back to full volume.
        Load("MainMenu"); // the level-select page's back button
        Assert.Same(music, GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>());
        Assert.True(music.isPlaying);
        Assert.Equal(1f, music.volume);
    }

    /// <summary>
    /// Scenes sharing a tune name get the same AudioClip instance, which is how the player tests
    /// tell a kept tune from a new one.
    /// </summary>
    readonly System.Collections.Generic.Dictionary<string, AudioClip> tunes = new(); // one asset per tune, shared by the scenes

    void MusicScene(string scene, string tune) => OnScene(scene, () =>
    {
        var music = Sound("GameMusic", 120, null, true);
        // 44100 × 120 samples at 44100 Hz in one channel make a 120-second clip.
        if (!tunes.ContainsKey(tune)) tunes[tune] = AudioClip.Create(tune, 44100 * 120, 1, 44100, false);
        music.clip = tunes[tune];
        music.loop = true;
        music.volume = 0.8f;
        var s = music.gameObject.AddComponent<SoundScript>();
        s.gamemusic = music;
        s.startsounds = new[] { Sound("PageStart").gameObject };
        s.endsounds = new[] { Sound("PageEnd").gameObject };
    });

    static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        // Two frames let the load and the new scene's scripts run before the caller asserts.
        Host.Step(2);
    }

    [Fact]
    public void One_music_player_plays_on_across_levels_and_fades_back()
    {
        MusicScene("Baby1", "LevelTheme");
        MusicScene("Baby2", "LevelTheme");
        MusicScene("ChildBoss", "BossTheme");
        Host.StartScene("Baby1");
        Host.Step();
        var player = SoundScript.instance;
        Assert.True(player.gamemusic.isPlaying);

        player.MusicFade(); // menus over the level
        // Two fades take the volume from 0.8 to 0.05, and one MusicFadeBack restores 0.8.
        player.MusicFade();
        Assert.Equal(0.05f, player.gamemusic.volume, 4);
        player.MusicFadeBack();
        Assert.Equal(0.8f, player.gamemusic.volume, 4);

        Load("Baby2");
        Assert.Same(player, SoundScript.instance);
        // Baby2 has its own player with the same tune, but only one SoundScript may remain.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundScript>());
        Assert.True(player.gamemusic.isPlaying);

        Load("ChildBoss"); // another tune: the new player takes over
        // Unity's bool conversion is false for a destroyed object, so this asserts that the old
        // player was destroyed.
        Assert.False(player);
        Assert.Equal("BossTheme", SoundScript.instance.gamemusic.clip.name);
        Assert.True(SoundScript.instance.gamemusic.isPlaying);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<SoundScript>());
    }

    [Fact]
    public void Stopped_music_resumes_on_the_kept_player_in_the_next_level()
    {
        MusicScene("Baby1", "LevelTheme");
        MusicScene("Baby2", "LevelTheme");
        Host.StartScene("Baby1");
        Host.Step();
        var player = SoundScript.instance;
        player.MusicOff();
        Load("Baby2");
        Assert.Same(player, SoundScript.instance);
        Assert.True(player.gamemusic.isPlaying);
    }

    [Fact]
    public void Faded_music_comes_back_to_full_volume_in_the_next_level()
    {
        MusicScene("Baby1", "LevelTheme");
        MusicScene("Baby2", "LevelTheme");
        Host.StartScene("Baby1");
        Host.Step();
        SoundScript.instance.MusicZeroVolume();
        Load("Baby2");
        Assert.Equal(0.8f, SoundScript.instance.gamemusic.volume);
    }

    static HandSounds HandSoundsOf(int age)
    {
        HandSounds s = null;
        Host.Build(() =>
        {
            var g = Go("Sounds");
            s = g.AddComponent<HandSounds>();
            s.age1baby2kid3adult4oldie = age;
            // Each group gets three sources named with a suffix of 0 to 2, children of the Sounds
            // object.
            GameObject[] Many(string n) => Enumerable.Range(0, 3).Select(i => Sound(n + i, 30, g).gameObject).ToArray();
            (s.sodaopen, s.sodadrink, s.sodaenjoy) = (Many("open"), Many("drink"), Many("enjoy"));
            Sound("WineSound", 30); Sound("PourSound", 30); Sound("SLURPS", 30);
        });
        return s;
    }

    /// <summary>
    /// Trimming the digits 0, 1 and 2 lets "open0" match "open" in the expected strings.
    /// </summary>
    static string Playing() => string.Join(" ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying)
        .Select(a => a.name.TrimEnd('0', '1', '2')));

    [Theory]
    [InlineData(1, "enjoy", "enjoy", "enjoy")] // a baby only enjoys
    [InlineData(3, "open", "open drink", "open drink enjoy")]
    [InlineData(6, "", "drink", "drink enjoy")] // no opening sound past age 5
    [InlineData(42, "WineSound", "WineSound PourSound", "WineSound PourSound")]
    [InlineData(1515, "SLURPS", "SLURPS", "SLURPS")]
    public void Bottle_sounds_follow_the_hands_age(int age, string atOnce, string afterHalf, string afterOneAndHalf)
    {
        var sounds = HandSoundsOf(age);
        Host.Step();
        sounds.PlayBottleOpenSound();
        Assert.Equal(atOnce, Playing());
        // The checks fall at 0 s, 0.55 s and 1.55 s after the call, showing which sounds start
        // late.
        Host.RunFor(0.55f);
        Assert.Equal(afterHalf, Playing());
        Host.RunFor(1f);
        Assert.Equal(afterOneAndHalf, Playing());
    }

    [Fact]
    public void Fps_display_shows_the_frame_time_and_rate()
    {
        Host.Build(() => Go("FPS").AddComponent<FPSDisplay>());
        Host.Step(200);
        // At the default 60 frames a second this shows 16.7 ms. With timeScale at 0.5 the same
        // frames read as 8.3 ms and 120 fps, so the display follows scaled time.
        Assert.Equal(new[] { "16.7 ms (60 fps)" }, GUI.Labels);
        Time.timeScale = 0.5f;
        Host.Step(200);
        Assert.Equal(new[] { "8.3 ms (120 fps)" }, GUI.Labels);
    }
}
