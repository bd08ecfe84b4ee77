/*
 * Drives a level scene end to end through the test host. LevelScene.AfterMenu sets up the server,
 * player and saved preferences, Play loads a scene, and either StartPlaying or the intro-and-tap
 * sequence lets the arm move. Each test then feeds keys, touches or collision messages and
 * advances simulated time with Host.RunFor, Step or RunUntil. It checks the rewind stack, hit
 * points, on-screen texts, PlayerPrefs counters and the scores the server stores. The static
 * shortcuts L and HandGo read whatever level is current, so after a reload they point at the new
 * scene while a local l still holds the old one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 3 (play), 4 (grab), 7 (collect), 8 (win) and 9 (pause, retry, exit) through a level scene.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Player id passed to AfterMenu; the score tests use it as the key into server.Players when
    /// reading back posted scores.
    /// </summary>
    const string Me = "123456789";
    static LevelScene L => LevelScene.Current;
    static GameObject HandGo => LevelScene.HandObject;

    /// <summary>
    /// Skips the intro by calling AfterMenu, then Play, then StartPlaying, so the arm can move at
    /// once. extras adds objects to the scene before play, and needed sets how many collectibles
    /// unlock the bottle, as Job7 does with 2.
    /// </summary>
    LevelScene Begin(string scene = "Baby1", System.Action<LevelScene> extras = null, int needed = 0, int levelselect = 0)
    {
        LevelScene.AfterMenu(server, Me, levelselect: levelselect);
        var l = LevelScene.Play(scene, extras, needed);
        l.StartPlaying();
        return l;
    }

    /// <summary>
    /// Keeps the key down on every frame RunFor steps through and releases it only afterwards.
    /// </summary>
    static void Hold(KeyCode key, float seconds) { Input.SetKey(key, true); Host.RunFor(seconds); Input.SetKey(key, false); }
    /// <summary>
    /// Builds a touch in its Began phase at screen pixel coordinates; distinct ids let two fingers
    /// be down at once, as the two-finger rewind below needs.
    /// </summary>
    static Touch Finger(float x, float y, int id = 0) => new Touch { fingerId = id, position = new Vector2(x, y), phase = TouchPhase.Began };

    [Fact]
    public void Job3_PlayALevel_SteerMeasureHitWallsAndReloadOnTheLastHit()
    {
        LevelScene.AfterMenu(server, Me);
        var l = LevelScene.Play("Baby1");
        // The intro text is filled in some frames after Play, so the test waits up to 300 steps
        // before reading it.
        Host.RunUntil(() => l.TextNext.text != "", 300);
        Assert.Equal("Play!    >", l.TextNext.text);
        l.StartPlaying();
        // With AfterMenu's default stamina, starting play leaves 45.
        Assert.Equal(45, PlayerPrefs.GetInt("Stamina"));

        Hold(KeyCode.RightArrow, 0.5f);
        Assert.True(HandGo.transform.up.x > 0.5f);
        // The trail always holds one point more than the rewind stack has rotations.
        Assert.Equal(l.Roll.rotationstack.Count + 1, l.Roll.trailrender.centerPositions.Count);
        // Dist shows venypituusfloat divided by 100 with up to two decimals, so 45.6 shows as
        // 0.46.
        Assert.Equal((l.Roll.venypituusfloat / 100f).ToString("0.##"), l.Dist.text);
        Assert.True(l.Roll.venypituusfloat > 30);

        int before = l.Roll.rotationstack.Count;
        // The first wall hit drops hit points from 3 to 2 and stops movement while the arm
        // rewinds; the range check below expects 20 to 27 rotations to be removed.
        LevelScene.Hit(l.Wall);
        Assert.Equal(2, l.Points.hitpoints);
        Assert.False(l.Move.movementon);
        Host.RunUntil(() => l.Move.movementon, 300);
        Assert.InRange(l.Roll.rotationstack.Count, before - 27, before - 20);
        // A hit that does not use up the last hit point does not count as a level death.
        Assert.Equal(0, PlayerPrefs.GetInt("Leveldeaths"));

        Host.RunFor(0.5f);
        LevelScene.Hit(l.Wall);
        Host.RunUntil(() => l.Move.movementon, 300);
        Host.RunFor(0.5f);
        // The length before the fatal hit is kept so the reloaded scene can be checked for showing
        // it.
        float dist = l.Roll.venypituusfloat;
        LevelScene.Hit(l.Wall);
        // The third hit rewinds the whole stack to zero before the reload; until then L is still
        // l, so the wait for L != l marks the new scene.
        Assert.True(Host.RunUntil(() => l.Roll.rotationstack.Count == 0, 300));
        Assert.Same(l, L);
        Assert.True(Host.RunUntil(() => L != l, 600));
        Assert.Equal("Baby1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
        Host.RunUntil(() => L.Roll != null && L.Dist.text != "", 300);
        // After the reload Dist shows the length from before the death, hit points are back at 3,
        // and exactly one Player-tagged object exists, so the old arm is gone.
        Assert.Equal((dist / 100f).ToString("0.##"), L.Dist.text);
        Assert.Equal(3, L.Points.hitpoints);
        Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
    }

    [Theory]
    [InlineData(1, "Play!    >")]
    [InlineData(2, " 开始游戏")]
    [InlineData(3, " 開始遊戲")]
    [InlineData(4, "プレイ   >")]
    public void IntroPageShowsPlayInTheChosenLanguage(int language, string text)
    {
        // The language index chooses the intro's play text; the board animator must also have
        // received its getu trigger.
        LevelScene.AfterMenu(server, Me, language: language);
        var l = LevelScene.Play("Olohuone2");
        Host.RunUntil(() => l.TextNext.text != "", 300);
        Assert.Equal(text, l.TextNext.text);
        Assert.Contains("getu", l.BoardAnim.Triggers);
    }

    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void ALevelStartsOnlyWithFiveStaminaAndCostsFive(int stamina)
    {
        // The level loads this popup from Prefabs/NoStaminaPopUp; an Animator is added before it
        // is registered.
        var popup = Host.NewPrefab("NoStaminaPopUp");
        popup.AddComponent<Animator>();
        Resources.Register("Prefabs/NoStaminaPopUp", popup);
        LevelScene.AfterMenu(server, Me, stamina: stamina);
        var l = LevelScene.Play("Baby2");
        Host.RunUntil(() => l.Roll != null && l.TextNext.text != "", 300);
        // Unlike Begin, this goes through NextSceneGo, the ready prompt and a tap, so the stamina
        // check made at the tap is what runs.
        l.Points.NextSceneGo();
        Host.RunUntil(() => l.Points.ready.activeSelf, 600);
        Host.RunFor(0.6f);
        LevelScene.Tap();
        Host.RunFor(2);
        // Five is the threshold: with 5 play starts and stamina falls to 0; with 4 the arm stays
        // still, stamina stays 4 and the popup appears.
        bool enough = stamina >= 5;
        Assert.Equal(enough, l.Move.movementon);
        Assert.Equal(enough ? 0 : 4, PlayerPrefs.GetInt("Stamina"));
        Assert.Equal(!enough, GameObject.Find("NoStaminaPopUp") != null);
    }

    [Fact]
    public void TouchesStartSteerAndGrab()
    {
        GameObject toy = null;
        LevelScene.AfterMenu(server, Me);
        var l = LevelScene.Play("Baby1", s => toy = LevelScene.Draggable("Toy", new Vector3(0, 1, 0)));
        Host.RunUntil(() => l.Roll != null && l.TextNext.text != "", 300);
        l.Points.NextSceneGo();
        Host.RunUntil(() => l.Points.ready.activeSelf, 600);
        Host.RunFor(0.6f);
        // A touch in the top button strip must not start play, so letsrock is still false after
        // it.
        Input.SetTouches(Finger(960, 1000));          // the button strip at the top
        Host.RunFor(0.5f);
        Input.SetTouches();
        Host.RunFor(0.2f);
        Assert.False(l.Roll.letsrock);
        // A touch in the middle starts play; two steps before lifting the finger are enough.
        Input.SetTouches(Finger(960, 500));           // middle of the screen
        Host.Step(2);
        Input.SetTouches();
        Host.RunUntil(() => l.Move.movementon, 300);
        Host.RunFor(0.4f);
        // The touch's x steers: left of centre turns the hand's up vector left, right of centre
        // turns it right.
        Input.SetTouches(Finger(100, 500));
        Host.RunFor(0.3f);
        Assert.True(HandGo.transform.up.x < -0.5f);
        Input.SetTouches(Finger(1800, 500));
        Host.RunFor(0.6f);
        Assert.True(HandGo.transform.up.x > 0.5f);
        Input.SetTouches();

        // With the toy touched, two fingers down at once start the rewind and the toy turns
        // kinematic, the touch counterpart of holding Z.
        LevelScene.Touch(toy);
        Input.SetTouches(Finger(100, 500, 0), Finger(1800, 500, 1));
        Host.Step(2);
        Assert.True(l.Roll.rollingback);
        Assert.True(toy.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void RetryRewindsFullyAndRestartsTheLevelFromItsIntro()
    {
        var l = Begin();
        Host.RunFor(1);
        // One step after Retry the arm is in its death rewind and Totaldeaths has become 1.
        l.Points.GetComponent<AndroidMouseScript>().Retry();
        Host.Step();
        Assert.True(l.Roll.deathrollingback);
        Assert.Equal(1, PlayerPrefs.GetInt("Totaldeaths"));
        // Rewind plus reload takes longer than a wall death, so up to 900 steps are allowed; the
        // new level opens on its intro with Dist 0 and Leveldeaths still 0.
        Assert.True(Host.RunUntil(() => L != l, 900));
        Host.RunUntil(() => L.TextNext.text != "", 300);
        Assert.Equal("Play!    >", L.TextNext.text);
        Assert.Equal("0", L.Dist.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Leveldeaths"));
    }

    [Fact]
    public void Job4_GrabCarryDropAndRegrabATool()
    {
        GameObject toy = null;
        // ToolFickle decides when a dropped tool may be taken again; the Toy-Outline child's
        // renderer is shown while the tool can be taken.
        var l = Begin(extras: s => { toy = LevelScene.Draggable("Toy", new Vector3(0, 0, 0)); toy.AddComponent<ToolFickle>(); });
        var outline = toy.transform.Find("Toy-Outline").GetComponent<SpriteRenderer>();
        Assert.True(outline.enabled);
        Host.RunFor(1);
        // Touching the tool grabs it: movement stops, the hand holds it and the outline hides.
        LevelScene.Touch(toy);
        Host.Step();
        Assert.False(l.Move.movementon);
        Assert.Same(toy, l.Hand.GrabThisObject);
        Assert.False(outline.enabled);

        // Holding Z rewinds while carrying; the toy's offset from the hand changes by less than
        // 1e-4, so it moves rigidly with the hand.
        Input.SetKey(KeyCode.Z, true);
        Host.RunFor(0.3f);
        Assert.True(l.Roll.rollingback);
        Vector3 gap = toy.transform.position - HandGo.transform.position;
        Host.RunFor(0.3f);
        Assert.True(HandGo.transform.position.y < -0.5f);
        Assert.True((gap - (toy.transform.position - HandGo.transform.position)).magnitude < 1e-4f);
        Host.RunFor(0.6f);
        // Releasing Z drops the tool: its body turns dynamic, canTake goes false, and it must stay
        // put while the arm resumes.
        Input.SetKey(KeyCode.Z, false);
        Host.Step();
        Vector3 dropped = toy.transform.position;
        Assert.False(toy.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(toy.GetComponent<ToolFickle>().canTake);
        Host.RunUntil(() => l.Move.movementon, 120);
        Host.RunFor(0.3f);
        Assert.Equal(dropped, toy.transform.position);
        // A collision with the wall makes the outline visible again.
        toy.SendMessage("OnCollisionEnter2D", new Collision2D(l.Wall.GetComponent<Collider2D>()));
        Assert.True(outline.enabled);

        LevelScene.Touch(toy, message: "OnTriggerExit2D");      // the arm moves on out of the tool ...
        Assert.Null(l.Hand.GrabThisObject);
        LevelScene.Touch(toy);                                   // ... and back into it: too soon to take it
        Host.Step();
        Assert.True(l.Move.movementon);
        LevelScene.Touch(toy, message: "OnTriggerStay2D");       // still in it when the tool is takeable again: taken
        // Within 90 steps canTake turns true while the arm is still inside the tool, and the stay
        // message completes the grab.
        Assert.True(Host.RunUntil(() => l.Hand.GrabThisObject == toy, 90));
        Assert.True(toy.GetComponent<ToolFickle>().canTake);
        Assert.False(l.Move.movementon);
    }

    [Fact]
    public void AnObjectTheHandNeverTouchedShowsItsOutlineOnTheFloor()
    {
        GameObject toy = null;
        var l = Begin(extras: s => toy = LevelScene.Draggable("Toy", new Vector3(0, 0, 0)));
        var outline = toy.GetComponent<Outline>();
        // The outline is switched off first, so the assertion proves the collision-stay message is
        // what turned it on.
        outline.enabled = false;
        toy.SendMessage("OnCollisionStay2D", new Collision2D(l.Wall.GetComponent<Collider2D>()));
        Assert.True(outline.enabled);
    }

    [Fact]
    public void AfterAPullWallsHurtAgainAndTheOpenBottleWins()
    {
        GameObject toy = null;
        var l = Begin(extras: s => toy = LevelScene.Draggable("Toy", new Vector3(0, 0, 0)));
        // Grab, pull with Z, and wait for the arm to move again; a wall stay message afterwards
        // must still cost a hit point.
        Host.RunFor(1);
        LevelScene.Touch(toy);
        Hold(KeyCode.Z, 0.5f);
        Assert.True(Host.RunUntil(() => l.Move.movementon, 300));
        Host.RunFor(0.5f);
        LevelScene.Touch(l.Wall, message: "OnTriggerStay2D");
        Assert.Equal(2, l.Points.hitpoints);
        Assert.True(Host.RunUntil(() => l.Move.movementon, 300));
        Host.RunFor(0.5f);
        // Touching the unlocked bottle ends the level; within 1200 steps the end text appears,
        // levelselect rises to 1, and MyInfo[3] holds the length in metres formatted with #.##.
        LevelScene.Touch(l.Bottle);
        Assert.True(Host.RunUntil(() => l.EndLength.text != "", 1200));
        Assert.Equal(1, PlayerPrefs.GetInt("levelselect"));
        Assert.Equal((l.Roll.venypituusfloat / 100).ToString("#.##"), LevelScene.Storage.GetComponent<ScoreStore>().MyInfo[3]);
    }

    [Fact]
    public void AnObjectNotGrabbedInTimeIsLetGoAndTheArmMovesOn()
    {
        GameObject toy = null;
        var l = Begin(extras: s => toy = LevelScene.Draggable("Toy", new Vector3(0, 0, 0)));
        Host.RunFor(1);
        LevelScene.Touch(toy);
        // A touched object that is not pulled with Z is held kinematic for a short while, then let
        // go; the rewind removes 14 to 16 rotations.
        int stack = l.Roll.rotationstack.Count;
        Host.RunFor(0.5f);
        Assert.True(toy.GetComponent<Rigidbody2D>().isKinematic);
        Assert.True(Host.RunUntil(() => l.Move.movementon, 300));
        Assert.Null(l.Hand.GrabThisObject);
        Assert.False(l.Hand.touchMe);
        Assert.False(toy.GetComponent<Rigidbody2D>().isKinematic);
        Assert.InRange(l.Roll.rotationstack.Count, stack - 16, stack - 14);
    }

    [Theory]
    [InlineData(true, 0.05f)] // taken at once: the trail is shorter than the rewind
    [InlineData(false, 1f)]   // an object with no body of its own
    public void AnObjectLetGoEarlyOrWithoutABodyStillFreesTheArm(bool body, float after)
    {
        // In the body case the touch comes after only 0.05 s, when the trail is shorter than the
        // rewind. In the other case the Rigidbody2D is removed and drophelp set. Either way the
        // arm must move again, stop rewinding, reset the Grab parameter to 0 and log no exception.
        GameObject toy = null;
        var l = Begin(extras: s => { toy = LevelScene.Draggable("Toy", new Vector3(0, 0, 0)); if (!body) { Object.DestroyImmediate(toy.GetComponent<Rigidbody2D>()); toy.GetComponent<DraggableObjects>().drophelp = true; } });
        Host.RunFor(after);
        LevelScene.Touch(toy);
        Assert.True(Host.RunUntil(() => l.Move.movementon, 300));
        Assert.False(l.Roll.rollingback);
        Assert.Equal(0, l.Hand.animaattori.GetInteger("Grab"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void Job7_CollectiblesCountUpAndUnlockTheBottle()
    {
        GameObject a = null, b = null;
        // needed: 2 locks the bottle: it is tagged NotYetPullo until both stars are collected,
        // then Pullo.
        var l = Begin(needed: 2, extras: s => { a = LevelScene.Collectible("Star1", new Vector3(1, 0, 0)); b = LevelScene.Collectible("Star2", new Vector3(-1, 2, 0)); });
        Host.RunFor(0.5f);
        Assert.Equal("0/2", l.Amount.text);
        Assert.Equal("NotYetPullo", l.Bottle.tag);
        LevelScene.Touch(l.Bottle);               // the locked bottle is just something to bump into
        Assert.Equal(2, l.Points.hitpoints);
        Assert.True(Host.RunUntil(() => l.Move.movementon, 300));
        Assert.False(l.Hand.VoittoKotiin);
        // Bumping the locked bottle leaves VoittoKotiin false and the stored length at "0".
        Assert.Equal("0", LevelScene.Storage.GetComponent<ScoreStore>().MyInfo[3]);

        // tip: true delivers the message as coming from the arm's tip; collecting hides the star's
        // sprite and its Glow child straight away.
        LevelScene.Touch(a, tip: true, message: "OnTriggerStay2D");
        Assert.Equal("1/2", l.Amount.text);
        Assert.False(a.GetComponent<SpriteRenderer>().enabled);
        Assert.False(a.transform.Find("Glow").GetComponent<SpriteRenderer>().enabled);
        Host.Step();
        Assert.Equal("NotYetPullo", l.Bottle.tag);
        LevelScene.Touch(b, tip: true, message: "OnTriggerStay2D");
        Host.Step();
        Assert.Equal("2/2", l.Amount.text);
        Assert.Equal("Pullo", l.Bottle.tag);
        // Collected stars are destroyed within four seconds.
        Host.RunFor(4);
        Assert.True(a == null && b == null);
    }

    [Fact]
    public void AWallHitJustAfterCollectingGivesTheCollectibleBack()
    {
        GameObject a = null;
        var l = Begin(needed: 1, extras: s => a = LevelScene.Collectible("Star", new Vector3(1, 0, 0)));
        // A wall hit 0.2 s after collecting rewinds past the pickup, so the count returns to 0/1,
        // the sprite and glow reappear, and the bottle locks again.
        Host.RunFor(0.7f);
        LevelScene.Touch(a, tip: true, message: "OnTriggerStay2D");
        Host.Step();
        Assert.Equal("Pullo", l.Bottle.tag);
        Host.RunFor(0.2f);
        LevelScene.Hit(l.Wall);
        Host.RunUntil(() => l.Move.movementon, 300);
        Assert.Equal("0/1", l.Amount.text);
        Assert.True(a.GetComponent<SpriteRenderer>().enabled);
        Assert.True(a.transform.Find("Glow").GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("NotYetPullo", l.Bottle.tag);
    }

    /// <summary>
    /// Replaces each listed player's record on the test server with one holding a single score for
    /// the given level.
    /// </summary>
    void OthersScored(int level, params (string id, string name, float score)[] rows)
    {
        foreach (var (id, n, s) in rows) server.Players[id] = new GameServer.Player { Id = id, Name = n, Scores = { [level] = s } };
    }

    [Fact]
    public void Job8_FirstClearKeepsAndPostsTheBestUnlocksNextShowsResultsAndGoesOn()
    {
        // The top list is expected to show the three lowest lengths in ascending order, 2.25, 3.5
        // and 4, leaving out 9, so shorter lengths rank higher.
        OthersScored(1, ("11", "Ann", 3.5f), ("12", "Bob", 2.25f), ("13", "Cid", 4f), ("14", "Dan", 9f));
        var l = Begin();
        var store = LevelScene.Storage.GetComponent<ScoreStore>();
        Host.RunFor(1);
        LevelScene.Touch(l.Bottle);
        float len = l.Roll.venypituusfloat;
        // MyInfo[3] is already set when the bottle is touched, before the end screen shows.
        Assert.Equal((len / 100).ToString("#.##"), store.MyInfo[3]);
        Assert.True(Host.RunUntil(() => l.EndLength.text != "", 1200));
        Assert.Empty(l.Roll.rotationstack);
        Assert.Equal(1, PlayerPrefs.GetInt("levelselect"));
        Assert.Equal("1", store.MyInfo[2]);
        Assert.Equal(0, PlayerPrefs.GetInt("Baby1deaths"));
        // A first clear leaves stamina at 48, three more than the 45 seen after starting in Job3;
        // a replay below stays at 45.
        Assert.Equal(48, PlayerPrefs.GetInt("Stamina"));
        Assert.Equal((len / 100).ToString("#.##") + " M", l.EndLength.text);
        Assert.Equal("0", l.EndDeaths.text);
        Assert.Equal(new[] { "Bob", "Ann", "Cid" }, l.Top.Select(t => t.nimite.text));
        Assert.Equal(new[] { "2.25", "3.5", "4" }, l.Top.Select(t => t.scorete.text));
        // After Settle the server's score for level 1 must equal len / 100 to three decimal
        // places.
        LevelScene.Settle();
        Assert.Equal(len / 100, server.Players[Me].Scores[1], 3);

        Host.RunFor(1);
        Assert.Equal("Baby1", SceneManager.GetActiveScene().name);
        // NextSceneGo shows HinttiBanneri at once, then loads Baby2, and the same ScoreStore
        // instance carries over.
        l.Points.NextSceneGo();
        Assert.NotNull(GameObject.Find("HinttiBanneri"));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Baby2", 1200));
        Assert.Equal("Baby2", L.Scene.name);
        Assert.Same(store, LevelScene.Storage.GetComponent<ScoreStore>());
    }

    [Theory]
    [InlineData(0.5f)]
    [InlineData(9f)]
    public void AReplayKeepsOnlyABetterLengthAndGivesNoBonus(float best)
    {
        // levelselect 5 with a stored level-5 score makes level 1 a replay; the level-5 score must
        // come through untouched.
        server.Players[Me] = new GameServer.Player { Id = Me, Name = "Tester", HasPowers = true, Scores = { [1] = best, [5] = 3f } };
        var l = Begin(levelselect: 5);
        var store = LevelScene.Storage.GetComponent<ScoreStore>();
        Host.RunFor(1);
        LevelScene.Touch(l.Bottle);
        float len = l.Roll.venypituusfloat / 100;
        Assert.True(Host.RunUntil(() => l.EndLength.text != "", 1200));
        LevelScene.Settle();
        // Lower is better: with best 9 the new length replaces it; with best 0.5 the stored "0.5"
        // stays. Replays leave levelselect at 5 and stamina at 45, and the L1 top-three request is
        // made once when better and twice otherwise.
        bool better = len < best;
        Assert.Equal(better ? len.ToString("#.##") : "0.5", store.MyInfo[3]);
        Assert.Equal(better ? len : best, server.Players[Me].Scores[1], 3);
        Assert.Equal(3f, server.Players[Me].Scores[5]);
        Assert.Equal(better ? 1 : 2, server.Requests.Count(r => r.StartsWith("/gettopthree2.php?levelnumber=L1&")));
        Assert.Equal(5, PlayerPrefs.GetInt("levelselect"));
        Assert.Equal(45, PlayerPrefs.GetInt("Stamina"));
    }

    [Fact]
    public void WithNoScoresOnTheServerTheTopListShowsADash()
    {
        LevelScene.AfterMenu(server, Me);
        var l = LevelScene.Play("Baby3");
        // With no scores for Baby3 the first row shows a dash and the other two rows are hidden.
        LevelScene.Settle();
        Assert.Equal("-", l.Top[0].scorete.text);
        Assert.False(l.Top[1].gameObject.activeSelf);
        Assert.False(l.Top[2].gameObject.activeSelf);
    }

    [Fact]
    public void Job9_PauseResumeAndExitToTheLevelSelect()
    {
        var l = Begin();
        Host.RunFor(0.5f);
        // One step after PauseGame, Paused is set and timeScale is 0; over a second of simulated
        // time the hand does not move.
        l.Points.PauseGame();
        Host.Step();
        Assert.True(l.Points.Paused);
        Assert.Equal(0, Time.timeScale);
        Assert.True(l.PauseImage.activeSelf);
        var at = HandGo.transform.position;
        Host.RunFor(1);
        Assert.Equal(at, HandGo.transform.position);

        // StartGoBack unpauses at once, but the pause image closes over several frames; after it
        // the hand moves again.
        l.Points.StartGoBack();
        Assert.False(l.Points.Paused);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Host.RunUntil(() => !l.PauseImage.activeSelf, 300));
        Assert.True(l.Move.movementon);
        Host.RunFor(0.2f);
        Assert.NotEqual(at, HandGo.transform.position);

        l.Points.PauseGame();
        Host.Step();
        // Exiting from pause loads Levels1-6, restores timeScale to 1, destroys the hand, keeps
        // Storage and sets startanimation to 1.
        l.Points.StartGoToMenu();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Levels1-6", 300));
        Assert.Equal(1, Time.timeScale);
        Assert.Null(HandGo);
        Assert.NotNull(LevelScene.Storage);
        Assert.Equal(1, PlayerPrefs.GetInt("startanimation"));
    }

    [Theory]
    [InlineData("Olohuone3", "Levels1-6")]
    [InlineData("MummolaNavetta", "Levels7-12")]
    [InlineData("Treehouse1", "Levels13-18")]
    [InlineData("Bicycle3", "Levels20-25")]
    [InlineData("Sewer2", "Levels26-31")]
    [InlineData("Work1", "Levels30-35")]
    [InlineData("Dementia1", "Levels37-42")]
    [InlineData("Eldercare2", "Levels43-45")]
    public void ExitToMenuLoadsTheLevelsOwnSelectPage(string scene, string page)
    {
        // Each scene maps to its own select page, so Work1 leads to Levels30-35; the test waits
        // for pausetusok before pausing.
        LevelScene.AfterMenu(server, Me);
        var l = LevelScene.Play(scene);
        Host.RunUntil(() => l.Roll != null && l.TextNext.text != "", 300);
        l.Points.NextSceneGo();
        Host.RunUntil(() => l.Roll.pausetusok, 600);
        l.Points.PauseGame();
        Host.Step();
        l.Points.StartGoToMenu();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == page, 300));
    }
}
