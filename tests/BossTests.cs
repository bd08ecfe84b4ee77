/*
 * Builds the magpie boss by hand inside the ChildBoss, YoungBoss and OldBoss scenes. The tests
 * then check the magpie's flight, its speed scaling, losing when it escapes, the crocodile turns
 * and the ending. Magpie is handed to Play's setup callback and creates the mover, its two magpie
 * sprites, the carried bottle, numbered waypoints, the escape point and the killer object. Each
 * test then drives frames with Host.RunFor or RunUntil and asserts on tags, speeds, prefs and
 * scene names. Host exceptions collected during a test must be empty at disposal.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static LevelScene;
using static Phys;

/// <summary>Jobs 20 (boss levels) and 21 (the ending).</summary>
public class BossTests : GameTest, IDisposable
{
    /// <summary>
    /// The messages are copied before the base Dispose calls Host.Reset. The assertion runs after
    /// it, so the server and the prefs folder are removed even when the assertion throws.
    /// </summary>
    void IDisposable.Dispose() { var ex = Host.Exceptions.Select(e => e.Message).ToList(); Dispose(); Assert.Empty(ex); }

    /// <summary>The magpie boss of ChildBoss/YoungBoss/OldBoss: "Harakanliikutin" (HeavyBallero) carrying the bottle
    /// through the waypoints "1 (1)".."1 (n)" (tagged CollusionFruit) to the escape point, and "HarakanTappaja" (HarakkaKuol).</summary>
    static HarakanLiikuttaja Magpie(LevelScene s, int waypoints = 3, float kuolX = 20)
    {
        // The level's own bottle is deactivated, which leaves pullo2 under the beak holder as the
        // bottle in play.
        s.Bottle.SetActive(false);
        var m = Go("Harakanliikutin", null, "HeavyBallero");
        m.transform.position = new Vector3(-6, 2, 0);
        m.AddComponent<SpriteRenderer>(); m.AddComponent<Animator>(); Sound(m);
        m.AddComponent<PolygonCollider2D>().isTrigger = true;
        var h = m.AddComponent<HarakanLiikuttaja>();
        h.speed = 0.1f;
        h.harakka1 = Go("Harakka", m); h.harakka1.AddComponent<SpriteRenderer>(); h.harakka1.AddComponent<Animator>(); Sound(h.harakka1);
        var holder = Go("Nokka", m); holder.AddComponent<Animator>();
        h.harakka2 = Go("HarakkaIlmanPulloa", m); Sound(h.harakka2); h.harakka2.SetActive(false);
        var b = h.pulleropullo = Go("pullo2", holder, "NotYetPullo");
        b.AddComponent<SpriteRenderer>(); b.AddComponent<Rigidbody2D>().isKinematic = true;
        b.AddComponent<PolygonCollider2D>().isTrigger = true; b.AddComponent<BoxCollider2D>().enabled = false;
        Sound(b); b.AddComponent<DraggableObjects>(); b.AddComponent<TagChange>();
        for (int i = 1; i <= waypoints; i++)
        {
            var w = Go("1 (" + i + ")", null, "CollusionFruit");
            // Waypoint i sits at x = -6 + 3i, with y alternating between 3 and 2. For example,
            // with three waypoints they are (-3,3), (0,2) and (3,3), all ahead of the magpie's
            // start at x = -6.
            w.transform.position = new Vector3(-6 + 3 * i, 2 + (i % 2), 0);
            w.AddComponent<SpriteRenderer>();
        }
        h.karkupaikka = Go("Karkupaikka");
        h.karkupaikka.transform.position = new Vector3(30, 8, 0);
        // kuolX places the killer object. The default of 20 is past the last default waypoint,
        // while tests pass -1 (inside the path) or 200.
        Go("HarakanTappaja").AddComponent<HarakkaKuol>().transform.position = new Vector3(kuolX, 0, 0);
        Go("ukulele").AddComponent<SpriteRenderer>().enabled = false;
        h.roiskeet = Go("Roiskeet"); h.roiskeet.AddComponent<SpriteRenderer>(); Go("Pisarat", h.roiskeet).AddComponent<SpriteRenderer>(); h.roiskeet.SetActive(false);
        return h;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ObstaclesFlyOffOnceWhenTheMagpieComesNear(bool glove)
    {
        AfterMenu(server);
        HarakanLiikuttaja h = null; GameObject balloon = null, raksa = null, bird = null;
        var l = Play("YoungBoss", s =>
        {
            h = Magpie(s, 3);
            balloon = Go("Balloon"); balloon.transform.position = new Vector3(8, 0, 5); Sound(balloon);
            raksa = Go("Raksa"); raksa.transform.position = new Vector3(14, 2, 5);
            foreach (var g in new[] { balloon, raksa }) g.AddComponent<LentoScriptEsteille>();
            bird = Body("Varis", null, null, true); bird.AddComponent<Animator>(); bird.AddComponent<HarakkaKarkuun>();
            s.Points.GloveHelpOn = glove;
        });
        l.StartPlaying();
        Host.RunUntil(() => Vector2.Distance(h.transform.position, balloon.transform.position) < 7, 600);
        Assert.True(Playing(balloon));
        // With the glove on, m = 1/1.5 ≈ 0.667, so the balloon's expected one-second rise shrinks
        // from 0.025–0.04 to about 0.0167–0.0267. The same factor scales the raksa's drift.
        float y0 = balloon.transform.position.y, x0 = raksa.transform.position.x, m = glove ? 1 / 1.5f : 1;
        Host.RunFor(1);
        Assert.InRange(balloon.transform.position.y - y0, 0.025f * m, 0.04f * m);
        Host.RunUntil(() => Vector2.Distance(h.transform.position, raksa.transform.position) < 7, 600);
        x0 = raksa.transform.position.x;
        Host.RunFor(1);
        Assert.InRange(x0 - raksa.transform.position.x, 0.1f * m, 0.16f * m);
        // The bird receives the magpie's collider and then the roll's, but only one GO trigger is
        // expected in total.
        bird.SendMessage("OnTriggerEnter2D", h.GetComponent<Collider2D>());
        bird.SendMessage("OnTriggerEnter2D", l.Roll.GetComponent<Collider2D>());
        Assert.Equal(new[] { "GO" }, bird.Anim().Triggers);
        Host.RunFor(7.1f);
        // Unity's destroyed-object equality makes bird == null true once it is destroyed. The
        // balloon must still exist after 7.1 s.
        Assert.True(bird == null && balloon != null);
    }

    [Fact]
    public void MagpieFliesWaypointsAndDropsBottle()
    {
        AfterMenu(server);
        HarakanLiikuttaja h = null;
        var l = Play("ChildBoss", s => h = Magpie(s));
        l.StartPlaying();
        // Waits for the first frame where the magpie has left its start at x = -6.
        Host.RunUntil(() => h.transform.position.x != -6, 600);
        Vector3 from = h.transform.position;
        Host.RunFor(0.1f);
        // At speed 0.1 per frame, 0.1 s is 3 frames, so 3 × 0.1 = 0.3 units, checked to 3 decimal
        // places.
        Assert.Equal(0.1f * 30 * 0.1f, Vector3.Distance(from, h.transform.position), 3); // speed is a step at 30 frames a second
        var visited = new System.Collections.Generic.List<string>();
        // Adds a waypoint name only when moveToThis changes, so the list records the visiting
        // order until singles becomes true.
        Assert.True(Host.RunUntil(() => { if (visited.LastOrDefault() != h.moveToThis.name) visited.Add(h.moveToThis.name); return h.singles; }, 2000));
        Assert.Equal(new[] { "1 (1)", "1 (2)", "1 (3)", "Karkupaikka" }, visited);
        var b = h.pulleropullo;
        // On arrival the dropped bottle is expected to be retagged, unparented and dynamic, and
        // the player is expected to be left with 1 hitpoint.
        Assert.Equal("Pullo", b.tag);
        Assert.True(b.transform.parent == null && !b.Rb().isKinematic);
        Assert.Equal(1, l.Points.hitpoints);
        Assert.True(h.harakka2.activeSelf && !h.harakka1.activeSelf && h.karkuunmen);
        Assert.True(Playing(h.harakka2) && l.Roll.sounds.success.isPlaying);
        Assert.False(l.Cam.GetComponent<CameraScript>().enabled);
        Assert.True(GameObject.Find("HarakanTappaja") == null);
        Assert.True(Host.RunUntil(() => h.transform.position == h.karkupaikka.transform.position, 600));
        Assert.Same(l, Current);
    }

    [Theory]
    [InlineData("ChildBoss", 0, 26, 0.95f)]
    [InlineData("OldBoss", 0, 26, 1f)]
    [InlineData("ChildBoss", 6, 0, 1 / 1.56f)]
    [InlineData("YoungBoss", 5, 0, 1 / 1.49f)]
    [InlineData("OldBoss", 4, 0, 0.95f)]
    public void MagpieSlowsAfterManyDeathsAndWithHints(string scene, int power, int deaths, float factor)
    {
        AfterMenu(server);
        PlayerPrefs.SetInt("powerupnumber", power);
        PlayerPrefs.SetInt("Leveldeaths", deaths);
        var stripe = Host.NewPrefab("ApuStripe"); Sound(stripe);
        Resources.Register("Prefabs/ApuStripe", stripe);
        var number = Host.NewPrefab("OrderNumber"); number.AddComponent<SpriteRenderer>();
        Resources.Register("Prefabs/OrderNumber", number);
        HarakanLiikuttaja h = null;
        // The hint object is given to numeroitavat; together with the powerupnumber and
        // Leveldeaths prefs it selects the slowdown factor. For example, ChildBoss with power 6
        // expects 0.1 / 1.56 ≈ 0.0641, and ChildBoss with 26 deaths expects 0.095.
        var l = Play(scene, s => { h = Magpie(s); s.Points.numeroitavat = new[] { Body("Vihje") }; });
        l.StartPlaying();
        Assert.True(Host.RunUntil(() => h.harakka1.Anim().Triggers.Contains("START"), 600));
        // The speed is read once harakka1 has received START and compared to 4 decimal places. The
        // OldBoss row with 26 deaths expects an unchanged 0.1.
        Assert.Equal(0.1f * factor, h.speed, 4);
    }

    [Fact]
    public void MagpieGettingPastWithFullHealthLosesTheLevel()
    {
        AfterMenu(server);
        // The killer sits at x = -1, between the first waypoint (-3) and the second (0).
        var l = Play("ChildBoss", s => Magpie(s, 3, -1));
        l.StartPlaying();
        Assert.True(Host.RunUntil(() => Current != l, 3000));
        // Current has changed while the active scene is still ChildBoss, which means the same
        // level was loaded again, counting one death.
        Assert.Equal("ChildBoss", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
    }

    [Fact]
    public void CrocodileWaypointsSetTheSpeedAndTurnTheMagpieThenTheBottleSplashes()
    {
        AfterMenu(server);
        HarakanLiikuttaja h = null; GameObject croc = null, splash = null;
        var l = Play("YoungBoss", s =>
        {
            // 28 waypoints and a killer far off at x = 200. Waypoints 20 to 28 each get a
            // CrocoTurner with howmuch 10, sharing one crocodile.
            h = Magpie(s, 28, 200);
            croc = Go("Krokotiili"); croc.AddComponent<Animator>();
            for (int i = 20; i <= 28; i++) { var w = GameObject.Find("1 (" + i + ")"); Sound(w); var c = w.AddComponent<CrocoTurner>(); (c.howmuch, c.krokotiilikrokotiili) = (10, croc); }
            splash = h.roiskeet;
        });
        l.StartPlaying();
        var speeds = new System.Collections.Generic.List<float>();
        bool splashed = false;
        // Speeds are logged only on change, and the splash flag is OR-ed in every frame so that a
        // short activation is not missed.
        Assert.True(Host.RunUntil(() => { if (speeds.LastOrDefault() != h.speed) speeds.Add(h.speed); splashed |= splash.activeSelf; return h.singles; }, 3000));
        // The float comparison is exact, so each logged speed must be exactly one of these four
        // values, in this order. A single JUMP trigger is expected even though nine turners share
        // the crocodile.
        Assert.Equal(new[] { 0.1f, 0.136f, 0.2f, 0.22f }, speeds);
        Assert.Equal(new[] { "JUMP" }, croc.Anim().Triggers);
        Host.RunFor(0.5f);
        // Half a second later the magpie is expected to be turned to 80 degrees on z. The bottle
        // is expected to swap its polygon collider for its box collider.
        Assert.Equal(80, h.transform.eulerAngles.z, 2);
        Assert.True(h.pulleropullo.Box().enabled && !h.pulleropullo.Poly().enabled);
        Assert.True(splashed || splash.activeSelf);
        Host.RunFor(1.5f);
        Assert.False(splash.activeSelf);
    }

    [Fact]
    public void EndingSavesFullProgressAndShowsTheEndPictures()
    {
        // The test starts at levelselect 44 with 9 deaths on OldBoss. The ending is expected to
        // advance levelselect to 45 and to reset those deaths.
        AfterMenu(server, levelselect: 44);
        PlayerPrefs.SetInt("OldBossdeaths", 9);
        HarakanLiikuttaja h = null;
        var l = Play("OldBoss", s =>
        {
            h = Magpie(s, 2);
            h.karkupaikka.transform.position = new Vector3(1, 2, 0); // reached at once
            var end = Go("ENDER").AddComponent<ENDSCRIPTI>();
            end.STRAIP = Go("STRAIP").AddComponent<SpriteRenderer>();
            end.STRAIP.color = new Color(1, 1, 1, 0);
            Sound(Go("Cloth"));
            Go("Test_stage2_frames").AddComponent<PolygonCollider2D>();
        });
        SpriteRenderer[] pics = null;
        // Builds the end-picture objects when the Loppukuvat scene loads; loads of other scenes
        // are ignored by name.
        SceneManager.sceneLoaded += (sc, m) =>
        {
            if (sc.name != "Loppukuvat") return;
            var lk = Go("Loppukuvat").AddComponent<Loppukuvat>();
            pics = new[] { "White", "Kuva1", "Kuva2", "Kuva3", "Kuva4" }.Select(n => Go(n).AddComponent<SpriteRenderer>()).ToArray();
            (lk.whitespace, lk.one, lk.two, lk.three, lk.four) = (pics[0], pics[1], pics[2], pics[3], pics[4]);
        };
        l.StartPlaying();
        Assert.True(Host.RunUntil(() => h.harakka1.Anim().Triggers.Contains("PUFF"), 2000));
        Host.RunFor(0.5f);
        // Assert.Single with a value demands exactly one PUFF among the triggers after the extra
        // half second.
        Assert.Single(h.harakka1.Anim().Triggers, "PUFF"); // the end starts once
        Assert.True(Host.RunUntil(() => PlayerPrefs.GetInt("levelselect") == 45, 2000));
        Assert.Equal(0, PlayerPrefs.GetInt("OldBossdeaths"));
        var best = Storage.GetComponent<ScoreStore>().MyInfo[47];
        // The best length is venypituusfloat / 100 in the "#.##" format. For example, 1234 would
        // be stored as "12.34" and shown below as "12.34 M".
        Assert.Equal((l.Roll.venypituusfloat / 100).ToString("#.##"), best);
        Assert.True(Host.RunUntil(() => l.EndLength.text != "", 600));
        Assert.Equal(best + " M", l.EndLength.text);
        Assert.True(Host.RunUntil(() => l.Move.movementon == false && h.speed == 0, 600));
        Host.RunFor(1);
        Assert.Equal("OldBoss", SceneManager.GetActiveScene().name);
        // The powerupnumber value of 2 set here is expected to be 0 once EndScreen is reached.
        PlayerPrefs.SetInt("powerupnumber", 2);
        l.Points.NextSceneGo();
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Loppukuvat", 600));
        Assert.Contains("dissaus", l.BoardAnim.Triggers);
        Assert.Equal(1, PlayerPrefs.GetInt("startanimation"));
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "EndScreen", 4000));
        Assert.Equal(0, PlayerPrefs.GetInt("powerupnumber"));
        // At the end, the four Kuva pictures must be fully transparent and the white picture at
        // least half opaque.
        Assert.True(pics.Skip(1).All(p => p.color.a <= 0) && pics[0].color.a >= 0.5f);
    }
}
