using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;
using static LevelScene;

/// <summary>Physics as the host delivers it: collisions and triggers through SendMessage, to the object hit.</summary>
static class Phys
{
    public static GameObject Body(string name, string tag = null, GameObject parent = null, bool trigger = false)
    {
        var g = Go(name, parent, tag);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider2D>().isTrigger = trigger;
        g.AddComponent<Rigidbody2D>();
        return g;
    }
    public static void Hit(GameObject target, GameObject other, string m = "OnCollisionEnter2D") =>
        target.SendMessage(m, new Collision2D(other.GetComponent<Collider2D>()), SendMessageOptions.DontRequireReceiver);
    public static void Enter(GameObject target, GameObject other, string m = "OnTriggerEnter2D")
    {
        Collider2D own = target.GetComponent<Collider2D>(), c = other.GetComponent<Collider2D>();
        if (own) { if (m == "OnTriggerExit2D") own.Touching.Remove(c); else if (!own.Touching.Contains(c)) own.Touching.Add(c); }
        target.SendMessage(m, c, SendMessageOptions.DontRequireReceiver);
    }
    public static void Exit(GameObject target, GameObject other) => Enter(target, other, "OnTriggerExit2D");
    public static bool Playing(GameObject g) => g.GetComponent<AudioSource>().isPlaying;
}

/// <summary>Job 6: breakables and hazards, and the light effects.</summary>
public class HazardTests : GameTest
{
    readonly ITestOutputHelper o;
    public HazardTests(ITestOutputHelper o) { this.o = o; }
    void Dump() { foreach (var e in Host.Exceptions) o.WriteLine(e.ToString()); foreach (var e in Host.Log.Where(x => x.Contains("rror"))) o.WriteLine(e); }

    [Fact]
    public void FootKicksArmOutOfLevel()
    {
        AfterMenu(server);
        GameObject foot = null;
        var l = Play("Olohuone2", s =>
        {
            foot = Phys.Body("Jalka", null, null, true);
            foot.AddComponent<Animator>().enabled = false;
            foot.AddComponent<Jalkaa>();
        });
        l.StartPlaying();
        l.Roll.sounds.name = "Sounds";   // the hand prefab's HandSounds child, as Jalkaa finds it
        Host.RunFor(0.5f);
        Touch(foot);
        var snd = l.Roll.sounds;
        Assert.True(foot.GetComponent<Animator>().enabled);
        Assert.True(Phys.Playing(snd.crash[0]) && Phys.Playing(snd.pain[1]));
        Host.Step();
        Assert.Null(foot.GetComponent<Jalkaa>());
        Assert.True(Host.RunUntil(() => Current != l, 3000));
        Assert.Equal("Olohuone2", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
        Dump();
    }
}
