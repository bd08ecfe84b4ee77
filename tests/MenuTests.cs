/*
 * Tests the main menu's first and later launches, the offline fallback, returning to the menu,
 * every page and level loader, the level-select labels and the localised labels. xUnit builds a
 * new class instance for each test, so each test gets a fresh MenuScene whose objects appear when
 * MainMenu loads. The test server records request paths and keeps player records keyed by the
 * digits of the device id. Relaunch quits, lets the test edit PlayerPrefs, saves, resets the host
 * and loads the menu again on the same prefs. Assertions read PlayerPrefs, server requests, the
 * stored record, label texts and animator triggers.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 (main menu start) and 2 (menu navigation, level-select labels, localised labels).</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Replaced on each Relaunch so that it refers to the objects of the latest load.
    /// </summary>
    MenuScene scene;

    public MenuTests() => scene = new MenuScene();

    static string DeviceId
    {
        get
        {
            // Keeps only the digits of the device identifier and takes at most 18, which always
            // fits in a long. The parse drops leading zeros: "a0012b34" gives "001234", then 1234,
            // then "1234". An identifier with no digits makes long.Parse throw.
            string digits = Regex.Replace(SystemInfo.deviceUniqueIdentifier, "[^0-9]+", "");
            return long.Parse(digits.Substring(0, Math.Min(18, digits.Length))).ToString();
        }
    }
    /// <summary>
    /// Looks the store up by tag each time, so it finds the surviving object after scene changes;
    /// it throws if no object carries the tag.
    /// </summary>
    static ScoreStore Store => GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>();
    /// <summary>
    /// Counts registration requests made so far, for tests that check whether a relaunch or a
    /// return to the menu registers again.
    /// </summary>
    int Registrations => server.Requests.Count(r => r.StartsWith("/addplayer2.php"));

    void StartMenu()
    {
        Host.StartScene("MainMenu");
        Host.Step();
    }

    void EnterNickname(string nick)
    {
        scene.nameField.text = nick;
        scene.menu.TimeToFinishName();
    }

    /// <summary>
    /// The menu counts as ready once the overlay has been deactivated.
    /// </summary>
    void WaitForMenu() => Assert.True(Host.RunUntil(() => !scene.overlay.activeSelf));

    void FirstRun(string nick)
    {
        StartMenu();
        EnterNickname(nick);
        WaitForMenu();
    }

    /// <summary>The app closes and starts again on the same PlayerPrefs folder.</summary>
    void Relaunch(Action whileClosed = null)
    {
        Host.Quit();
        whileClosed?.Invoke();
        // Saving after the callback keeps its PlayerPrefs edits across the reset, as for a real
        // restart.
        PlayerPrefs.Save();
        Host.Reset();
        Host.BuildScenes = BuildScenes;
        // A new MenuScene must exist before StartMenu so that its builders are registered for the
        // load.
        scene = new MenuScene();
        StartMenu();
    }

    // ---- job 1: main menu start ----
    [Fact]
    public void First_run_asks_the_nickname_registers_it_and_shows_name_coins_stamina_and_own_best()
    {
        Text options = null;
        // The label is added on every scene load, so it exists as soon as MainMenu has loaded.
        SceneManager.sceneLoaded += (s, m) => options = MenuScene.Label("OPT").gameObject.AddComponent<LevelSelectTextScript>().GetComponent<Text>();
        StartMenu();
        // Fresh-install defaults: Language 1, levelselect 0, JokuPackBoolean 0 and startanimation
        // 1.
        Assert.Equal((1, 0, 0, 1), (PlayerPrefs.GetInt("Language"), PlayerPrefs.GetInt("levelselect"), PlayerPrefs.GetInt("JokuPackBoolean"), PlayerPrefs.GetInt("startanimation")));
        Assert.Equal("options", options.text); // a fresh install shows English, not "placeholder"
        Assert.Equal(new[] { "getu" }, scene.nameChooser.Triggers);
        Host.RunFor(1);
        // One second in, the overlay is still up and nothing has been registered, because
        // registration waits for the nickname.
        Assert.True(scene.overlay.activeSelf);
        Assert.Empty(server.Players);

        EnterNickname("Matti");
        WaitForMenu();

        var player = server.Players[DeviceId];
        Assert.Equal(("Matti", true), (player.Name, player.HasPowers));
        // Expected hash: lowercase hex MD5 of the UTF-8 nickname, the device id and a fixed
        // suffix, joined in that order.
        string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("Matti" + DeviceId + "YOUR_SECRET_KEY"))).ToLowerInvariant();
        Assert.Contains("/addplayer2.php?name=Matti&id=" + DeviceId + "&hash=" + hash, server.Requests);
        Assert.Equal("Matti", PlayerPrefs.GetString("nimimerkki"));
        // The stored record begins with the device id, the nickname and "0" completed levels.
        Assert.Equal(new[] { DeviceId, "Matti", "0" }, Store.MyInfo.Take(3));
        Assert.True(Host.RunUntil(() => server.Requests.Contains("/getpowers.php?playerID=" + DeviceId)));
        Host.Step(2);
        Assert.StartsWith("Matti\n", scene.nick.text);
        // A new player starts with 0 coins and full stamina, 50 of 50.
        Assert.Equal(("0", "50/50"), (scene.coins.text, scene.stamina.text));
        Assert.Equal(("Matti", "0%"), (scene.top1.nametus.text, scene.top1.scoreteksti.text));
        Assert.True(scene.page.enabled);
        Assert.Equal(50, PlayerPrefs.GetInt("Stamina"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void A_later_run_skips_the_chooser_registers_again_and_shows_stored_stamina_and_server_coins_and_progress()
    {
        FirstRun("Matti");
        var player = server.Players[DeviceId];
        player.Coins = 120;
        for (int level = 1; level <= 10; level++) player.Scores[level] = 10 + level;
        PlayerPrefs.SetInt("Language", 4);

        // Stamina is changed while the app is closed, so the menu must read it from PlayerPrefs
        // rather than from a value it held before.
        Relaunch(() => PlayerPrefs.SetInt("Stamina", 30));
        Assert.Empty(scene.nameChooser.Triggers);
        WaitForMenu();
        Assert.True(Host.RunUntil(() => scene.coins.text == "120", 300));
        // Two registrations, one per launch; a later run registers again even without the chooser.
        Assert.Equal(2, Registrations);
        Assert.StartsWith("Matti\n", scene.nick.text);
        Assert.Equal("30/50", scene.stamina.text);
        // The server's ten scores give 22%: 10/45 ≈ 22.2, truncated.
        Assert.Equal(("Matti", "22%"), (scene.top1.nametus.text, scene.top1.scoreteksti.text));
        Assert.Equal(4, PlayerPrefs.GetInt("Language")); // a chosen language is kept
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Without_the_server_PostName_tries_five_more_times_then_makes_the_record_on_the_fly()
    {
        // With the server gone every request fails, forcing the retry and fallback path.
        server.Dispose(); // its port is closed now
        PlayerPrefs.SetInt("levelselect", 4);
        StartMenu();
        EnterNickname("Matti");
        WaitForMenu();

        // Five 1 s waits between tries and then 0.5 s give at least 5.5 s; the upper bound allows
        // for frame steps.
        Assert.InRange(Time.time, 5.5f, 7f); // five 1 s waits between tries, then 0.5 s
        Assert.Contains("getu", scene.noInternet.Triggers);
        // The fallback record has 48 entries, built from the saved levelselect of 4, so the row
        // reads 8%: 4/45 ≈ 8.9, truncated.
        Assert.Equal(48, Store.MyInfo.Length);
        Assert.Equal(new[] { DeviceId, "Matti", "4", "0,00" }, Store.MyInfo.Take(4));
        Assert.Equal(("Matti", "8%"), (scene.top1.nametus.text, scene.top1.scoreteksti.text));
        var freeToPlay = Store.GetComponent<FreeToPlay>();
        // The power values are also filled locally, with zeros and no coins.
        Assert.True(Host.RunUntil(() => freeToPlay.PowerArray[1] == "0"));
        Assert.Equal(0, freeToPlay.koliket);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Back_to_the_menu_keeps_the_players_record_and_does_not_register_again()
    {
        FirstRun("Matti");
        var kept = Store;
        var before = scene.menu;
        scene.menu.BackToMenul();
        // BackToMenul reloads the menu, which the test sees as a new MenuManager replacing the old
        // one.
        Assert.True(Host.RunUntil(() => scene.menu != before, 100));
        // The reloaded menu reuses the surviving "PicStorage" object instead of making another,
        // leaving exactly one tagged object.
        Assert.Same(kept.gameObject, scene.menu.ProfilePicStorage);
        Host.Step();
        Assert.Single(GameObject.FindGameObjectsWithTag("PicStorage"));
        WaitForMenu();
        // Still one registration: returning to the menu does not post the name again.
        Assert.Equal(1, Registrations);
        Assert.StartsWith("Matti\n", scene.nick.text);
        Assert.Equal("Matti", scene.top1.nametus.text);
        Assert.Empty(Host.Exceptions);
    }

    // ---- job 2: navigation ----
    const string Loaders =
        "OpenLevelSelectOneTo Levels1-6,OpenLevelSelectSevenTo Levels7-12,OpenLevelSelectThirteenTo Levels13-18," +
        "OpenLevelSelectTwentyTo Levels20-25,OpenLevelSelectTwentySixTo Levels26-31,OpenLevelSelectThirtyTo Levels30-35," +
        "OpenLevelSelectThirtySevenTo Levels37-42,OpenLevelSelectFortyThreeTo Levels43-45,OpenLevelSelectEAEndScreen LevelsEAEnd," +
        "OpenOptions Options,OpenRanking Ranking,OpenEnd EndScreen,BackToMenul MainMenu," +
        "LoadLevelOne Baby1,LoadLevelTwo Baby2,LoadLevelThree Baby3,LoadLevelFour Olohuone1,LoadLevelFive Olohuone2," +
        "LoadLevelSix Olohuone3,LoadLevelSeven Rattaissa1,LoadLevelEight Rattaissa2,LoadLevelNine Rattaissa3," +
        "LoadLevelTen Mummola1Part1,LoadLevelEleven AtticChild,LoadLevelTwelve MummolaNavetta,LoadLevelThirteen Huvipuisto1," +
        "LoadLevelFourteen Huvipuisto2,LoadLevelFifteen Huvipuisto3,LoadLevelSixteen Treehouse1,LoadLevelSeventeen Treehouse2," +
        "LoadLevelEighteen Treehouse3,LoadLevelNineteen ChildBoss,LoadLevelSmoothie DemoSmoothie,LoadLevelBicycle Bicycle1," +
        "LoadLevelShowcase PuzzleTest2,LoadLevelSchoolOne School1,LoadLevelSchoolTwo School2,LoadLevelShchoolThree School3," +
        "LoadLevelBicycleOne Bicycle1,LoadLevelBicycleTwo Bicycle2,LoadLevelBicycleThree Bicycle3,LoadLevelCinemaOne Cinema1," +
        "LoadLevelCinemaTwo Cinema2,LoadLevelTwentyEight Sewer1,LoadLevelTwentyNine Sewer2,LoadLevelThirty Party1," +
        "LoadLevelThirtyOne Party2,LoadLevelThirtyTwo Party3,LoadLevelThirtyThree YoungBoss,LoadLevelFortyFive OldBoss," +
        "LoadLevelThirtyFour Work1,LoadLevelThirtyFive Work2,LoadLevelThirtySix Work3,LoadLevelThirtySeven Holidays1," +
        "LoadLevelThirtyEight Holidays2,LoadLevelThirtyNine Holidays3,LoadLevelForty Dementia1,LoadLevelFortyOne Dementia2," +
        "LoadLevelFortyTwo Dementia3,LoadLevelFortyThree Eldercare1,LoadLevelFortyFour Eldercare2";
    /// <summary>
    /// Each comma-separated entry is "method scene". It is split on the space into a method name
    /// and the scene it should load.
    /// </summary>
    public static TheoryData<string, string> LoaderScenes()
    {
        var data = new TheoryData<string, string>();
        foreach (var pair in Loaders.Split(',')) data.Add(pair.Split(' ')[0], pair.Split(' ')[1]);
        return data;
    }

    [Theory]
    [MemberData(nameof(LoaderScenes))]
    public void Every_page_and_level_button_turns_the_page_and_loads_its_scene(string loader, string sceneName)
    {
        StartMenu();
        var turn = scene.page;
        var sound = scene.menu.pageSounds[0].GetComponent<AudioSource>();
        // Reflection calls each loader by name on the running MenuManager; a misspelled name makes
        // GetMethod return null and Invoke throw.
        typeof(MenuManager).GetMethod(loader).Invoke(scene.menu, null);
        Host.Step();
        // One frame later the page animator holds exactly one "PageChange" and the page sound is
        // playing.
        Assert.Equal(new[] { "PageChange" }, turn.Triggers);
        Assert.True(sound.isPlaying);
        // The scene is still MainMenu at 0.5 s and is the target at 0.6 s, which brackets the
        // loading delay.
        Host.RunFor(0.5f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Host.RunFor(0.1f);
        Assert.Equal(sceneName, SceneManager.GetActiveScene().name);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Level_select_labels_show_the_servers_best_length_and_the_deaths_of_unlocked_levels_only()
    {
        FirstRun("Matti");
        var player = server.Players[DeviceId];
        // Scores of level + 0.25 make the lengths readable: level 7's score 7.25 shows as "7.25
        // m".
        for (int level = 1; level <= 10; level++) player.Scores[level] = level + 0.25f;
        PlayerPrefs.SetInt("levelselect", 10);
        foreach (var (level, deaths) in new[] { ("Rattaissa1", 3), ("Rattaissa2", 0), ("Rattaissa3", 7), ("Mummola1Part1", 1), ("AtticChild", 5) })
        {
            PlayerPrefs.SetFloat(level + "stretch", 9999); // as RollBackPositions leaves it
            PlayerPrefs.SetInt(level + "deaths", deaths);
        }
        PlayerPrefs.SetInt("Mummola1Part2deaths", 2); // level 10's label shows its own deaths, not its second part's
        Relaunch();
        WaitForMenu();
        Text[] labels = null;
        SceneManager.sceneLoaded += (s, m) =>
        {
            if (s.name != "Levels7-12") return;
            // For levels 7 to 12 the labels alternate length, deaths, length, deaths. Each starts
            // as "-" so a label that is left untouched is visible.
            labels = Enumerable.Range(7, 6).SelectMany(n => new[] { "Pituus" + n, "Kuolemat" + n }).Select(name =>
            {
                var label = MenuScene.Label(name);
                label.text = "-";
                label.gameObject.AddComponent<ButtonScoreTexts>();
                return label;
            }).ToArray();
        };
        scene.menu.OpenLevelSelectSevenTo();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Levels7-12", 100));
        Host.Step();
        // With levelselect 10, levels 7 to 10 show the server length and their saved deaths.
        // Levels 11 and 12 stay "-", even though AtticChild has deaths saved.
        Assert.Equal(new[] { "7.25 m", "3", "8.25 m", "0", "9.25 m", "7", "10.25 m", "1", "-", "-", "-", "-" }, labels.Select(l => l.text));
        Assert.Empty(Host.Exceptions);
    }

    [Theory]
    [InlineData(1, "Out of Stamina?", "options", null, "Efont")]
    [InlineData(2, "体力用尽?", "选项", "press_any_key_china", "Cfont")]
    [InlineData(3, "體力用盡?", "選項", "press_any_key_traditional", "Tfont")]
    [InlineData(4, "スタミナ切れ？", "設定", "press_any_key_japanese", "Jfont")]
    public void Labels_speak_the_chosen_language(int language, string outOfStamina, string options, string tapSprite, string font)
    {
        // Language indexes 1 to 4 select each language; index 1 leaves the tap image without a
        // sprite, which the null-safe name check expects.
        PlayerPrefs.SetInt("Language", language);
        Text stamina = null, opt = null;
        Image tap = null;
        Host.Build(() =>
        {
            stamina = MenuScene.Label("OutOfStamina");
            stamina.gameObject.AddComponent<textscript2>();
            opt = MenuScene.Label("OPT");
            opt.gameObject.AddComponent<LevelSelectTextScript>();
            tap = MenuScene.Go("TapKuva").AddComponent<Image>();
            tap.gameObject.AddComponent<TutorialNappiPosi>();
        });
        Host.Step();
        Assert.Equal((outOfStamina, options), (stamina.text, opt.text));
        // Both labels switch to the language's font as well as its text.
        Assert.Equal((font, font), (stamina.font.name, opt.font.name));
        Assert.Equal(tapSprite, tap.sprite?.name);
    }
}
