/*
 * Tests the ranking scene, the share card and share panel, the comic page and comic gallery, the
 * credits and tutorial screens and the rate button. Each test builds the few GameObjects a
 * component looks up, either straight away inside Host.Build or through an OnScene handler that
 * runs when the named scene loads. It then drives time with Host.Step, RunFor and RunUntil and
 * checks label texts, animator Triggers and the active scene. Player progress comes from score
 * entries placed in server.Players, and the persistent "PicStorage" object carries the player's
 * record between scenes. Scene builder classes must be constructed before their scene loads, or
 * their handler misses the load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 16 (rankings), 17 (share panel), 18 (comics), 19 (credits and tutorial screens) and 22 (rate the game).</summary>
public class MenuExtrasTests : GameTest, IDisposable
{
    // a script exception or logged error fails the test
    void IDisposable.Dispose()
    {
        // The trouble list is gathered before the base Dispose so that cleanup always runs;
        // asserting first would throw and skip Dispose whenever a test had failed.
        var trouble = Host.Exceptions.Select(e => e.ToString()).Concat(Host.Log.Where(l => l.StartsWith("[Error]"))).ToList();
        Dispose();
        Assert.Empty(trouble);
    }

    // ---- builders shared by the menu-extra scenes ----
    internal static GameObject Go(string name, GameObject parent = null)
    {
        var g = new GameObject(name);
        // Unity's bool conversion treats a null or destroyed parent as false. Passing false to
        // SetParent keeps the child's local position at its defaults instead of preserving its
        // world position.
        if (parent) g.transform.SetParent(parent.transform, false);
        return g;
    }
    internal static Text Label(string name, GameObject parent = null) => Go(name, parent).AddComponent<Text>();
    internal static AudioSource Sound(string name, float seconds = 1, GameObject parent = null, bool playOnAwake = false)
    {
        var a = Go(name, parent).AddComponent<AudioSource>();
        a.playOnAwake = playOnAwake;
        // The clip holds 44100 samples per second of mono audio, so Sound("x", 3) gives 132300
        // samples, a three-second clip. Tests use that length to time what happens when the music
        // ends; the (int) cast truncates fractions of a sample.
        a.clip = AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
        return a;
    }
    internal static GameObject[] PageSounds() => new[] { Sound("PageSound").gameObject };
    /// <summary>The camera every menu scene has, with the page animator as its child.</summary>
    internal static Animator MainCamera()
    {
        // The MainCamera tag is what Unity's Camera.main and tag lookups use. Tests read the child
        // animator's Triggers to see "PageChange", "PageStart" and "PageEnd".
        var cam = Go("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var page = Go("PageAnimation", cam);
        page.AddComponent<SpriteRenderer>();
        return page.AddComponent<Animator>();
    }
    /// <summary>
    /// Subscribes to sceneLoaded and filters by name, so the builder runs on every load of that
    /// scene, including a reload such as restartthis on Ranking. Loads of other scenes are ignored.
    /// </summary>
    internal static void OnScene(string name, Action build) => SceneManager.sceneLoaded += (s, m) => { if (s.name == name) build(); };
    /// <summary>
    /// One shared 4×4 sprite lets tests use Assert.Same to prove the player's photo was passed
    /// through by reference rather than replaced.
    /// </summary>
    static readonly Sprite myPhoto = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);

    /// <summary>The persistent "PicStorage" the main menu leaves: the player's record, nickname and picture.</summary>
    static ScoreStore PicStorage(string nimi)
    {
        // The store is assigned inside the Host.Build callback and returned afterwards, so callers
        // get the component that was actually created.
        ScoreStore store = null;
        Host.Build(() =>
        {
            var g = Go("PicStorage");
            g.tag = "PicStorage";
            store = g.AddComponent<ScoreStore>();
            // Empty arrays rather than null let a wait such as MyInfo.Length > 0 detect when the
            // server's answer has filled the record.
            store.MyInfo = new string[0];
            store.FriendStrings = new string[0];
            g.AddComponent<DontDestroy>().nimi = nimi;
            g.AddComponent<GetPlayerScores>();
            g.AddComponent<Image>().sprite = myPhoto;
        });
        return store;
    }

    void Player(string id, string name, int progress)
    {
        var p = new Player { Id = id, Name = name };
        // Gives the player one score for each level from 1 to progress, valued 10 + level. For
        // example, progress 10 fills levels 1 to 10, which the ranking shows as 10 of 45 levels.
        for (int level = 1; level <= progress; level++) p.Scores[level] = 10 + level;
        // A second call with the same id replaces the earlier player record.
        server.Players[id] = p;
    }

    ScoreStore LoggedOutPlayer(int progress)
    {
        // The id "4242" must match the number passed to GetPlayerScoret below, or the request
        // finds no player.
        Player("4242", "Tiina", progress);
        var store = PicStorage("Tiina");
        store.GetComponent<GetPlayerScores>().GetPlayerScoret(4242);
        // RunUntil returns false when its wait runs out, so the test fails here if the record
        // never arrives.
        Assert.True(Host.RunUntil(() => store.MyInfo.Length > 0));
        return store;
    }

    static FriendLevelRanking RankingRow(GameObject g)
    {
        // Wires the three text and image fields that a ranking row fills, all as children of the
        // given object.
        var row = g.AddComponent<FriendLevelRanking>();
        row.scoreteksti = Label("Score", g);
        row.nametus = Label("Name", g);
        row.profpic = Go("Photo", g).AddComponent<Image>();
        return row;
    }

    /// <summary>The "Ranking" scene: RankingManager, the player's row, the scroll view and the share card.</summary>
    class RankingScene
    {
        /// <summary>
        /// These fields stay null until the "Ranking" scene loads and the handler registered in the
        /// constructor has run.
        /// </summary>
        public RankingManager manager;
        public Animator camera, card;
        public BuildShareCard shareCard;
        /// <summary>
        /// FriendShowSpace is the "F1" row built by RankingRow, so this reads the player's own row
        /// back from the manager.
        /// </summary>
        public FriendLevelRanking Row => manager.FriendShowSpace.GetComponent<FriendLevelRanking>();

        public RankingScene()
        {
            OnScene("Ranking", () =>
            {
                camera = MainCamera();
                var canvas = Go("Canvas");
                var scroll = Go("ScrollView", canvas);
                var content = Go("Content", scroll);
                content.AddComponent<RectTransform>();
                var row = Go("F1", content);
                RankingRow(row);
                var cardGo = Go("ShareCard", canvas);
                card = cardGo.AddComponent<Animator>();
                shareCard = cardGo.AddComponent<BuildShareCard>();
                shareCard.namem = Label("CardName", cardGo);
                shareCard.percentti = Label("CardPercent", cardGo);
                shareCard.foto = Go("CardPhoto", cardGo).AddComponent<Image>();
                // Bare named objects; nothing in this file keeps or reads references to them.
                Go("Kankku", cardGo); Go("Shankku", cardGo); Label("screenshareeja", cardGo);
                Label("levelranktext", canvas);
                manager = Go("RankingManager").AddComponent<RankingManager>();
                manager.pageSounds = PageSounds();
                manager.FBIndicator = Label("FBIndicator", canvas).gameObject;
                manager.ProfilePicture = Go("ProfilePicture", canvas).AddComponent<Image>();
                manager.taikakuva = Go("FriendPhoto", canvas).AddComponent<Image>();
                manager.FriendShowSpace = row;
                manager.nayttoreika = content;
                manager.rektumi = scroll.AddComponent<ScrollRect>();
                // The scroll view starts disabled. Shareta is expected to do nothing until
                // StarttaaRektumi has been called.
                manager.rektumi.enabled = false;
                manager.sharetext = Go("ShareText", canvas);
                manager.taustakuva = Go("Tausta", canvas);
                manager.sharebut = Go("ShareButton", canvas);
                manager.menubut = Go("MenuButton", canvas);
            });
        }
    }

    // ---- job 16: rankings ----
    [Fact]
    public void Ranking_shows_the_players_progress_and_sharing_without_login_leads_to_options()
    {
        // A player with ten completed levels, so the row below reads 22%: 10/45 is about 22.2,
        // shown without decimals.
        LoggedOutPlayer(10);
        var scene = new RankingScene();
        SceneManager.LoadScene("Ranking");
        // Two frames let the scene load and its components fill the row before it is checked.
        Host.Step(2);

        Assert.Equal("Tiina", scene.Row.nametus.text);
        Assert.Equal("22%", scene.Row.scoreteksti.text); // 10 of 45 levels
        Assert.Same(myPhoto, scene.Row.profpic.sprite);
        // After just over half a second the camera's page animator has received "Feidaa".
        Host.RunFor(0.55f);
        Assert.Contains("Feidaa", scene.camera.Triggers);

        scene.manager.Shareta(); // the list has not scrolled in yet: nothing happens
        Host.RunFor(0.6f);
        Assert.Equal("Ranking", SceneManager.GetActiveScene().name);

        scene.manager.StarttaaRektumi();
        scene.manager.Shareta();
        // With the list active, sharing while not logged in sets the "Varoitettu" key, turns the
        // page instead of raising the share card, and 0.6 s later is in Options.
        Assert.True(PlayerPrefs.HasKey("Varoitettu"));
        Assert.Contains("PageChange", scene.camera.Triggers);
        Assert.Empty(scene.card.Triggers); // no share card without login
        Assert.Equal("", scene.shareCard.namem.text);
        Host.RunFor(0.6f);
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Ranking_falls_back_to_the_saved_progress_before_the_server_answers()
    {
        // No server player exists here, so the row falls back to the saved levelselect: 45 of 45
        // gives "100%".
        PlayerPrefs.SetInt("levelselect", 45);
        PicStorage("Tiina");
        var scene = new RankingScene();
        Host.StartScene("Ranking");
        Host.Step();
        Assert.Equal("100%", scene.Row.scoreteksti.text);
    }

    [Theory]
    [InlineData("BackToMenu", "MainMenu")]
    [InlineData("restartthis", "Ranking")]
    public void Ranking_buttons_turn_the_page_to_their_scene(string button, string scene)
    {
        PicStorage("Tiina");
        var ranking = new RankingScene();
        Host.StartScene("Ranking");
        Host.Step();
        // Reflection calls the public instance method by name. A misspelled name makes GetMethod
        // return null, and Invoke then throws.
        typeof(RankingManager).GetMethod(button).Invoke(ranking.manager, null);
        // The scene is still Ranking after 0.5 s and has changed by 0.6 s, which brackets the
        // page-turn delay.
        Host.RunFor(0.5f);
        Assert.Equal("Ranking", SceneManager.GetActiveScene().name);
        Assert.Contains("PageChange", ranking.camera.Triggers);
        Host.RunFor(0.1f);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    FriendLevelRanking[] TopThree()
    {
        FriendLevelRanking[] tops = null;
        // Each top row also gets an Image on its root object, because an empty third place darkens
        // that image.
        Host.Build(() => tops = new[] { "Top1", "Top2", "Top3" }.Select(n => { var g = Go(n); g.AddComponent<Image>(); return RankingRow(g); }).ToArray());
        return tops;
    }

    [Fact]
    public void Top_three_orders_friends_and_player_by_levels_completed()
    {
        var store = LoggedOutPlayer(10);
        Player("1", "Aino", 20);
        Player("2", "Eino", 5);
        Player("3", "Olli", 30);
        var tops = TopThree();
        // AddFriends resolves the ids through the server; FriendList stays null until that has
        // finished.
        store.AddFriends(new List<string> { "1", "2", "3" });
        Assert.True(Host.RunUntil(() => store.FriendList != null));
        store.GimmeTopThree();
        Host.Step();

        // Friends with 30 and 20 levels come before the player's 10, and the friend with 5 is left
        // out of the three places.
        Assert.Equal(new[] { "Olli", "Aino", "Tiina" }, tops.Select(t => t.nametus.text));
        // 30/45 ≈ 66.7 shows as 66% and 20/45 ≈ 44.4 shows as 44%, so the percent is truncated,
        // not rounded.
        Assert.Equal(new[] { "66%", "44%", "22%" }, tops.Select(t => t.scoreteksti.text));
        // Only the player's own row takes the stored photo; a friend's row keeps a null sprite.
        Assert.Same(myPhoto, tops[2].profpic.sprite);
        Assert.Null(tops[0].profpic.sprite);
    }

    [Fact]
    public void Top_three_with_one_friend_fills_two_places_and_darkens_the_third()
    {
        var store = LoggedOutPlayer(10);
        Player("1", "Aino", 20);
        var tops = TopThree();
        store.AddFriends(new List<string> { "1" });
        Assert.True(Host.RunUntil(() => store.FriendList != null));
        store.GimmeTopThree();
        Host.Step();

        // One friend plus the player fill two places. The third has an empty name, and its image
        // is set to opaque black.
        Assert.Equal(new[] { "Aino", "Tiina", "" }, tops.Select(t => t.nametus.text));
        Assert.Equal(new Color(0, 0, 0, 1), tops[2].GetComponent<Image>().color);
    }

    [Fact]
    public void Top_three_with_no_friends_ranks_the_player_alone()
    {
        var store = LoggedOutPlayer(10);
        store.AddFriends(new List<string>());
        Assert.True(Host.RunUntil(() => store.FriendList != null));
        store.GimmeTopThree();
        Host.Step();
        // With no friends the player is first, stored as id, nickname and completed-level count in
        // string form.
        Assert.Equal(new[] { "4242", "Tiina", "10" }, store.first);
    }

    [Theory]
    [InlineData("40%", "40%")]
    [InlineData("100%", "card's own")] // the 100% card carries its own text
    public void Share_card_shows_name_photo_and_percent(string percent, string shown)
    {
        BuildShareCard card = null;
        Host.Build(() =>
        {
            var g = Go("ShareCard");
            card = g.AddComponent<BuildShareCard>();
            card.namem = Label("Name", g);
            card.percentti = Label("Percent", g);
            // The preset text shows whether Buildaa overwrites the percent label; for "100%" it
            // leaves the card's own text in place.
            card.percentti.text = "card's own";
            card.foto = Go("Photo", g).AddComponent<Image>();
        });
        var photo = Go("MyPhoto").AddComponent<Image>();
        photo.sprite = myPhoto;
        card.Buildaa(percent, "Tiina", photo);
        // Any percent other than "100%" is copied as given; both cases take the name and the
        // photo's sprite.
        Assert.Equal(("Tiina", shown), (card.namem.text, card.percentti.text));
        Assert.Same(myPhoto, card.foto.sprite);
    }

    // ---- job 17: the share panel on a level's score board ----
    [Fact]
    public void Share_popup_opens_the_screenshot_panel_which_shows_its_buttons_and_slides_away()
    {
        LevelScene.AfterMenu(server);
        DoScreenshotnings panel = null;
        ReviewScript popup = null;
        var level = LevelScene.Play("Baby1", l =>
        {
            var g = Go("Screenshotti", l.Canvas);
            g.AddComponent<Animator>();
            panel = g.AddComponent<DoScreenshotnings>();
            (panel.cancelbuttoni, panel.sharetusbuttoni, panel.sharingtext) = (Go("Cancel", g), Go("Share", g), Go("Sharing", g));
            panel.sharingtext.SetActive(false);
            var p = Go("Poppaa2", l.Canvas);
            p.AddComponent<Animator>();
            popup = p.AddComponent<ReviewScript>();
        });
        level.StartPlaying();
        // Transform's bool conversion is true only if a child named "shareonfacebook" exists after
        // play starts.
        Assert.True(panel.transform.Find("shareonfacebook"));

        // Sharing sends the score board away ("godo"), slides the panel in ("getu") and shows both
        // buttons.
        popup.Shareshare();
        Assert.Equal("godo", level.BoardAnim.Triggers.Last());
        Assert.Equal(new[] { "getu" }, panel.GetComponent<Animator>().Triggers);
        Assert.True(panel.cancelbuttoni.activeSelf && panel.sharetusbuttoni.activeSelf);
        // StopMeddling swaps the two buttons for the sharing text.
        panel.StopMeddling(); // sharing: the text shows, the buttons go
        Assert.True(panel.sharingtext.activeSelf);
        Assert.False(panel.cancelbuttoni.activeSelf || panel.sharetusbuttoni.activeSelf);

        // GoDown sends both the popup and the panel away, brings the score board back and hides
        // the sharing text again, so a later share starts clean.
        popup.GoDown();
        Host.Step();
        Assert.Equal("godo", popup.GetComponent<Animator>().Triggers.Last());
        Assert.Equal("godo", panel.GetComponent<Animator>().Triggers.Last());
        Assert.Equal("getu", level.BoardAnim.Triggers.Last()); // the score board comes back
        Assert.False(panel.sharingtext.activeSelf);
    }

    // ---- job 18: comics ----
    static SarjakuvaScripti ComicPage(LevelScene l)
    {
        // The comic sprite and its three child objects start hidden, so the test can see exactly
        // which ones the script switches on.
        var g = Go("Sarjis");
        var comic = g.AddComponent<SarjakuvaScripti>();
        comic.sarjis = g.AddComponent<SpriteRenderer>();
        comic.sarjis.enabled = false;
        (comic.teksti, comic.tektsi2, comic.sarjis2) = (Go("PressAnyKey", g), Go("PressAnyKey2", g), Go("EndComic", g));
        comic.teksti.AddComponent<SpriteRenderer>();
        foreach (var c in new[] { comic.teksti, comic.tektsi2, comic.sarjis2 }) c.SetActive(false);
        return comic;
    }

    [Fact]
    public void Comic_page_shows_before_the_level_until_a_key_is_pressed()
    {
        LevelScene.AfterMenu(server);
        SarjakuvaScripti comic = null;
        var level = LevelScene.Play("Baby1", l => comic = ComicPage(l));
        // Waits until the level has its Roll and its next-button text starts with "Play", which is
        // when NextSceneGo can be called.
        Host.RunUntil(() => level.Roll != null && level.TextNext.text.StartsWith("Play"), 600);
        level.Points.NextSceneGo();
        Assert.True(Host.RunUntil(() => comic.showing, 600));
        Host.RunFor(3);
        Assert.True(comic.sarjis.enabled && comic.teksti.activeSelf);
        // The level's ready object stays off while the comic is showing.
        Assert.False(level.Points.ready.activeSelf); // the level waits for the comic

        LevelScene.Tap();
        // A key press marks the comic as seen at once; the hiding and the "PageEnd" trigger follow
        // within 0.9 s.
        Assert.True(comic.seenalready);
        Host.RunFor(0.9f);
        Assert.False(comic.showing || comic.sarjis.enabled || comic.teksti.activeSelf);
        Assert.Contains("PageEnd", level.PageAnim.Triggers);
        Assert.True(Host.RunUntil(() => level.Points.ready.activeSelf, 600)); // the level goes on
    }

    [Fact]
    public void End_credits_wait_for_a_key_then_lead_to_the_tutorial_screen_and_on_to_the_splash()
    {
        LevelScene.AfterMenu(server);
        SarjakuvaScripti comic = null;
        var level = LevelScene.Play("Baby1", l => comic = ComicPage(l));
        // The builder must be registered before the credits lead into TutorialScreen.
        new CreditsScene("TutorialScreen", 60);
        comic.seenalready = true; // the end comic's scene: the hand waits on its page
        Host.RunUntil(() => level.Roll != null, 600);
        Host.RunFor(2);
        var music = SoundScript.instance;
        // Two seconds in, the game music is playing, so the next steps can show that
        // showENDCREDITS stops it.
        Assert.True(music.gamemusic.isPlaying);

        comic.showENDCREDITS();
        Assert.False(music.gamemusic.isPlaying);
        Host.RunFor(1.55f);
        // About 1.5 s after the call the end page and its prompt are showing, and the page
        // animator has last received "PageStart".
        Assert.True(comic.sarjis2.activeSelf && comic.tektsi2.activeSelf);
        Assert.False(GameObject.Find("Clear"));
        Assert.Equal("PageStart", level.PageAnim.Triggers.Last());
        Host.RunFor(3);
        // Three more seconds without a key leave the level scene unchanged, so the credits wait
        // for input.
        Assert.Equal("Baby1", SceneManager.GetActiveScene().name);

        LevelScene.Tap();
        Assert.Equal("PageEnd", level.PageAnim.Triggers.Last());
        Host.RunFor(0.9f);
        Assert.Equal("TutorialScreen", SceneManager.GetActiveScene().name);
        // Unity's bool conversion is false for destroyed objects: both the music and the hand are
        // gone once TutorialScreen is active.
        Assert.False(music);
        Assert.False(LevelScene.HandObject);
        // Ten seconds on the tutorial screen must pass before a key may leave it for the splash.
        Host.RunFor(10);
        LevelScene.Tap();
        Assert.Equal("ObvonoSplash", SceneManager.GetActiveScene().name);
    }

    // ---- job 18: the comic gallery ----
    SarjisLuku Gallery(out Animator camera, out GameObject[] pages)
    {
        // Locals are used because a lambda cannot capture out parameters; they are copied to the
        // out parameters after the build.
        SarjisLuku luku = null;
        Animator cam = null;
        GameObject[] sivut = null;
        Host.Build(() =>
        {
            cam = MainCamera();
            var canvas = Go("Canvas");
            // Twenty-three pages, all inactive, so the gallery's own activation of the current
            // page is what the tests observe.
            sivut = Enumerable.Range(0, 23).Select(i => { var p = Go("Sivu" + i, canvas); p.SetActive(false); return p; }).ToArray();
            luku = Go("SarjisLuku").AddComponent<SarjisLuku>();
            luku.pageSounds = PageSounds();
            luku.sivut = sivut;
            luku.takasnappi = Go("Takas", canvas);
            luku.takasnappi.AddComponent<Button>();
            luku.edesnappi = Go("Eteen", canvas);
            luku.edesnappi.AddComponent<Button>();
        });
        // One frame lets SarjisLuku start and show its first page.
        Host.Step();
        (camera, pages) = (cam, sivut);
        return luku;
    }

    [Fact]
    public void Comic_gallery_pages_through_unlocked_comics_and_goes_back_to_options()
    {
        PlayerPrefs.SetInt("levelselect", 6);
        var luku = Gallery(out var camera, out var pages);
        Assert.True(pages[0].activeSelf);
        Assert.False(luku.takasnappi.GetComponent<Button>().interactable);

        luku.VaihdaSivuaEteen();
        luku.VaihdaSivuaEteen();
        // Two forward steps leave only page 2 active, since each step deactivates the previous
        // page.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 23).Where(i => pages[i].activeSelf));
        // With levelselect 6 the forward button is no longer interactable at page 2, while the
        // back button now is.
        Assert.False(luku.edesnappi.GetComponent<Button>().interactable); // 6 levels unlock two pages
        Assert.True(luku.takasnappi.GetComponent<Button>().interactable);
        luku.VaihdaSivuaTaakse();
        Assert.True(pages[1].activeSelf);

        luku.MeeTakas();
        Assert.Contains("PageChange", camera.Triggers);
        Host.RunFor(0.6f);
        Assert.Equal("Options", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(2, 0)]
    [InlineData(3, 1)]
    [InlineData(19, 7)]
    [InlineData(44, 17)]
    [InlineData(45, 22)]
    public void Comic_gallery_unlocks_pages_by_levels_completed(int levelselect, int lastPage)
    {
        PlayerPrefs.SetInt("levelselect", levelselect);
        var luku = Gallery(out _, out var pages);
        int page = 0;
        // Presses forward while the button is both active and interactable, counting presses. The
        // InlineData pairs give the resulting page, for example 19 levels reach page 7 and 45
        // levels reach page 22.
        while (luku.edesnappi.activeSelf && luku.edesnappi.GetComponent<Button>().interactable) { luku.VaihdaSivuaEteen(); page++; }
        Assert.Equal(lastPage, page);
        Assert.True(pages[lastPage].activeSelf);
        // Only on the final page, 22, is the forward button deactivated rather than just made
        // non-interactable.
        Assert.Equal(lastPage != 22, luku.edesnappi.activeSelf); // after the last comic the button goes away
    }

    // ---- job 19: credits and tutorial screens ----
    class CreditsScene
    {
        /// <summary>
        /// Filled by the OnScene handler once the named scene loads.
        /// </summary>
        public TutorialShow show;
        public AudioSource music;

        public CreditsScene(string scene, float musicSeconds)
        {
            OnScene(scene, () =>
            {
                MainCamera();
                Go("TapKuva").AddComponent<SpriteRenderer>();
                // "Musa" gets no component; a later test expects it to be gone once the music has
                // ended.
                Go("Musa");
                show = Go("TutorialShow").AddComponent<TutorialShow>();
                show.pageSounds = PageSounds();
                show.teksti = Go("Teksti");
                // On the menu credits the music sits under a "MenuMusic" parent, and musat is left
                // unset; a test expects TutorialShow to end up pointing at that music object by
                // itself.
                if (scene == "CREDITMENUSTA")
                    music = Sound("MenuMusicSource", musicSeconds, Go("MenuMusic"), true);
                else
                    show.musat = (music = Sound("Music", musicSeconds, null, true)).gameObject;
            });
        }
    }

    [Fact]
    public void Tutorial_screen_scrolls_and_a_key_after_ten_seconds_leaves_for_the_splash()
    {
        var scene = new CreditsScene("TutorialScreen", 60);
        Host.StartScene("TutorialScreen");
        Host.RunFor(5);
        // After 5 s the text has scrolled above y = 5.
        Assert.True(scene.show.teksti.transform.position.y > 5);
        // Space is held for two frames at 5 s; the screen ignores it because fewer than ten
        // seconds have passed.
        Input.SetKey(KeyCode.Space, true);
        Host.Step(2);
        Input.SetKey(KeyCode.Space, false);
        Assert.Equal("TutorialScreen", SceneManager.GetActiveScene().name); // too early to skip

        // At about 10.1 s the same key leaves for the splash.
        Host.RunFor(5.1f);
        Input.SetKey(KeyCode.Space, true);
        Host.Step(2);
        Assert.Equal("ObvonoSplash", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Tutorial_screen_leaves_seventeen_seconds_after_its_music_ends()
    {
        // With three seconds of music, "Musa" is gone at 3.1 s. The scene is still up at 19.9 s
        // and has left by 20.2 s, seventeen seconds after the music ended.
        new CreditsScene("TutorialScreen", 3);
        Host.StartScene("TutorialScreen");
        Host.RunFor(3.1f);
        Assert.False(GameObject.Find("Musa"));
        Host.RunFor(16.8f);
        Assert.Equal("TutorialScreen", SceneManager.GetActiveScene().name);
        Host.RunFor(0.3f);
        Assert.Equal("ObvonoSplash", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Credits_from_the_menu_go_back_on_a_key_or_when_the_menu_music_ends(bool key)
    {
        var scene = new CreditsScene("CREDITMENUSTA", 5);
        Host.StartScene("CREDITMENUSTA");
        Host.Step();
        Assert.Same(scene.music.gameObject, scene.show.musat);
        // Return held leaves within 0.1 s. Without it the scene is still up at 4.9 s and leaves by
        // 5.1 s, when the five-second menu music ends.
        Input.SetKey(KeyCode.Return, key);
        Host.RunFor(key ? 0.1f : 4.9f);
        Assert.Equal(key ? "MainMenu" : "CREDITMENUSTA", SceneManager.GetActiveScene().name);
        Host.RunFor(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    // ---- job 22: rate the game ----
    [Fact]
    public void Rate_button_opens_the_games_store_page()
    {
        ReviewScript rate = null;
        OnScene("Options", () =>
        {
            // An Ads component is present in the Options scene alongside the popup.
            Go("Ads").AddComponent<Ads>();
            var popup = Go("RatePopUp");
            popup.AddComponent<Animator>();
            rate = popup.AddComponent<ReviewScript>();
        });
        Host.StartScene("Options");
        Host.Step();
        rate.review();
        // Application.OpenedURLs records each opened URL, so exactly one store page must have been
        // opened.
        Assert.Equal(new[] { "market://details?id=com.TalleRen.GtBFreeAndroid" }, Application.OpenedURLs);
    }
}
