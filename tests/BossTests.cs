using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;
using static LevelScene;

/// <summary>Jobs 20 (boss levels) and 21 (the ending).</summary>
public class BossTests : GameTest
{
    readonly ITestOutputHelper o;
    public BossTests(ITestOutputHelper o) { this.o = o; }

    /// <summary>The magpie boss of ChildBoss/YoungBoss/OldBoss: "Harakanliikutin" (HeavyBallero) carrying the bottle
    /// through the waypoints "1 (1)".."1 (n)" (tagged CollusionFruit) to the escape point, and "HarakanTappaja" (HarakkaKuol).</summary>
    static HarakanLiikuttaja Magpie(LevelScene s, int waypoints = 3, float kuolX = 20)
    {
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
            w.transform.position = new Vector3(-6 + 3 * i, 2 + (i % 2), 0);
            w.AddComponent<SpriteRenderer>();
        }
        h.karkupaikka = Go("Karkupaikka");
        h.karkupaikka.transform.position = new Vector3(30, 8, 0);
        Go("HarakanTappaja").AddComponent<HarakkaKuol>().transform.position = new Vector3(kuolX, 0, 0);
        Go("ukulele").AddComponent<SpriteRenderer>().enabled = false;
        return h;
    }

    [Fact]
    public void MagpieFliesWaypointsAndDropsBottle()
    {
        AfterMenu(server);
        HarakanLiikuttaja h = null;
        var l = Play("ChildBoss", s => h = Magpie(s));
        l.StartPlaying();
        o.WriteLine($"t {Time.time} pos {h.transform.position} move {h.moveToThis?.name}");
        bool dropped = Host.RunUntil(() => h.singles, 2000);
        o.WriteLine($"dropped {dropped} t {Time.time} pos {h.transform.position} tag {h.pulleropullo.tag} hp {l.Points.hitpoints} karkuun {h.karkuunmen} cam {l.Cam.GetComponent<CameraScript>().enabled}");
        Host.RunFor(3);
        o.WriteLine($"t {Time.time} pos {h.transform.position} scene {SceneManager.GetActiveScene().name} {l.Roll.deathrollingback}");
        foreach (var e in Host.Exceptions) o.WriteLine(e.ToString());
        foreach (var e in Host.Log.Where(x => x.Contains("rror"))) o.WriteLine(e);
    }

    [Fact]
    public void Ending()
    {
        AfterMenu(server, levelselect: 44);
        HarakanLiikuttaja h = null; ENDSCRIPTI end = null;
        var l = Play("OldBoss", s =>
        {
            h = Magpie(s, 2);
            var ender = Go("ENDER");
            end = ender.AddComponent<ENDSCRIPTI>();
            end.STRAIP = Go("STRAIP").AddComponent<SpriteRenderer>();
            end.STRAIP.color = new Color(1, 1, 1, 0);
            Sound(Go("Cloth"));
            Go("Test_stage2_frames").AddComponent<PolygonCollider2D>();
        });
        l.StartPlaying();
        bool puff = Host.RunUntil(() => h.harakka1.GetComponent<Animator>().Triggers.Contains("PUFF"), 2000);
        o.WriteLine($"puff {puff} t {Time.time} myinfo {LevelScene.Storage.GetComponent<ScoreStore>().MyInfo.Length}");
        bool ls = Host.RunUntil(() => PlayerPrefs.GetInt("levelselect") == 45, 2000);
        o.WriteLine($"ls {ls} t {Time.time}");
        bool board = Host.RunUntil(() => l.Hand.canIContinue == false && l.EndLength.text != "", 2000);
        o.WriteLine($"board {board} t {Time.time} {l.EndLength.text} {string.Join(",", l.BoardAnim.Triggers)}");
        Host.RunFor(2);
        l.Points.NextSceneGo();
        bool next = Host.RunUntil(() => SceneManager.GetActiveScene().name == "Loppukuvat", 2000);
        o.WriteLine($"next {next} t {Time.time} {SceneManager.GetActiveScene().name} {string.Join(",", l.BoardAnim.Triggers)} start {PlayerPrefs.GetInt("startanimation")} music {SoundScript.instance}");
        foreach (var e in Host.Exceptions) o.WriteLine(e.ToString());
        foreach (var e in Host.Log.Where(x => x.Contains("rror"))) o.WriteLine(e);
    }
}
