/*
 * Checks the in-level power-ups: the scoreboard's power-up button opens the Aktivointikanava
 * popup, and picking a glove there spends it from the server or opens the shop to buy it, after
 * which the level reloads with the glove's hit points. Level puts a fresh server player under the
 * fixed id Me, registers the prefabs, runs AfterMenu, stores the chosen glove in the
 * "powerupnumber" pref and plays the scene. StartWithHint adds the hint objects through Level's
 * callback, passes the ready screen and taps to start moving. A reload is detected by the static
 * LevelScene.Current changing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static ShopScene;

/// <summary>Job 10: power-ups in a level (Powerupkauppa, SpawnPlayer's gloves, the numbered hints).</summary>
public class PowerUpTests : GameTest
{
    const string Me = "123456789";
    GameServer.Player P => server.Players[Me];
    static LevelScene L => LevelScene.Current;

    /// <summary>
    /// The pref is written after AfterMenu and before Play, so it is already stored when the scene
    /// is built. The wait of up to 300 ends once Roll is assigned and TextNext has text.
    /// </summary>
    LevelScene Level(string scene = "Baby1", int coins = 0, int green = 0, int hint1 = 0, int power = 0, System.Action<LevelScene> more = null)
    {
        server.Players[Me] = new GameServer.Player { Id = Me, Name = "Tester", HasPowers = true, Coins = coins, Green = green, Hint1 = hint1 };
        Prefabs();
        LevelScene.AfterMenu(server, Me);
        PlayerPrefs.SetInt("powerupnumber", power);
        // LevelExtras always runs before the caller's extra setup, so that setup already has the
        // opener button and the Purchaser.
        var l = LevelScene.Play(scene, s => { LevelExtras(s); more?.Invoke(s); });
        Host.RunUntil(() => l.Roll != null && l.TextNext.text != "", 300);
        return l;
    }

    /// <summary>
    /// Opens the popup from the scoreboard's opener, waits for an Aktivointikanava object to exist,
    /// and lets one more frame run before handing it back.
    /// </summary>
    Powerupkauppa OpenPowerUps()
    {
        Opener.PoppaaAktivaatio();
        Assert.True(Host.RunUntil(() => Kanava != null));
        Host.Step();
        return Kanava;
    }

    [Fact]
    public void Job10_SpendAGreenGloveFromTheServerAndRespawnWithItsHitPoints()
    {
        var l = Level(coins: 50, green: 2, hint1: 1);
        var k = OpenPowerUps();
        // With green 2 and hint1 1 the labels read 2,0,0,1,0,0, so T1 holds the green count and T4
        // the hint1 count.
        Assert.Equal(new[] { "2", "0", "0", "1", "0", "0" }, new[] { k.t1, k.t2, k.t3, k.t4, k.t5, k.t6 }.Select(t => t.text));

        k.ValitsePowerUp(1);
        Assert.True(Host.RunUntil(() => L != l, 600));
        // One green is spent: 2 becomes 1, while coins (50) and hint1 (1) stay the same.
        Assert.Equal((50, 1, 1), (P.Coins, P.Green, P.Hint1));
        Assert.Equal(1, PlayerPrefs.GetInt("powerupnumber"));
        Host.Step(2);
        // Glove 1 on Baby1 gives 4 hit points, the same as the first theory row.
        Assert.Equal(4, L.Points.hitpoints);
        Assert.StartsWith("PivotGloveBaby", LevelScene.HandObject.name);
        Assert.True(L.Board.powermerkki.activeSelf);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APowerUpNotOwnedOpensTheShopWhereItIsBoughtForCoinsAndWornAtOnce()
    {
        // With 1200 coins and no glove owned, slot 1 opens the shop instead of spending.
        var l = Level(coins: 1200);
        OpenPowerUps().ValitsePowerUp(1);
        Assert.True(Host.RunUntil(() => Shop != null));
        Host.RunFor(0.5f);
        Assert.Contains("getu", GameObject.Find("BuyPopUp").GetComponent<Animator>().Triggers);

        GameObject.Find("BuyPopUp").GetComponent<ReviewScript>().SaaOstaa();
        Assert.True(Host.RunUntil(() => GameObject.Find("SuccessPopUp") != null));
        // The glove costs 1000 of the 1200 coins, and green stays at 0 because the bought glove is
        // put on straight away.
        Assert.Equal((200, 0), (P.Coins, P.Green));   // bought and spent at once
        GameObject.Find("SuccessPopUp").GetComponent<ReviewScript>().GoDown();
        Assert.True(Host.RunUntil(() => L != l, 600));
        Host.Step(2);
        Assert.Equal(1, PlayerPrefs.GetInt("powerupnumber"));
        Assert.Equal(4, L.Points.hitpoints);
        Assert.Empty(Host.Exceptions);
    }

    /// <summary>
    /// The hit points depend on the scene as well as the glove: on Baby1 gloves 1 to 3 give 4, 6
    /// and 9999, and on ChildBoss gloves 1 and 2 give 2 and 4.
    /// </summary>
    [Theory]
    [InlineData(1, "Baby1", 4)]
    [InlineData(2, "Baby1", 6)]
    [InlineData(3, "Baby1", 9999)]
    [InlineData(1, "ChildBoss", 2)]
    [InlineData(2, "ChildBoss", 4)]
    public void AGloveGivesItsHitPoints(int power, string scene, int hitpoints)
    {
        var l = Level(scene, power: power);
        Assert.Equal(hitpoints, l.Points.hitpoints);
        Assert.StartsWith("PivotGloveBaby", LevelScene.HandObject.name);
    }

    /// <summary>
    /// Filled in by HintObjects so the hint tests can bump and inspect them.
    /// </summary>
    GameObject lamp, ring, vase, rock, ball;

    /// <summary>
    /// Lamp, ring and vase become the numbered steps in that order, while rock and ball only serve
    /// as the things that bump them. The ring's collider is a trigger, and its hidden child
    /// "Rengas" is what RengasIlmestys is given to show.
    /// </summary>
    void HintObjects(LevelScene l)
    {
        GameObject Thing(string name, string tag = "Untagged")
        {
            var g = LevelScene.Go(name, null, tag);
            g.AddComponent<SpriteRenderer>();
            g.AddComponent<BoxCollider2D>();
            return g;
        }
        lamp = Thing("Lamp"); lamp.AddComponent<ExceptionScriptHelpille>();
        ring = Thing("Ring"); ring.GetComponent<Collider2D>().isTrigger = true;
        var rengas = LevelScene.Go("Rengas", ring);
        rengas.SetActive(false);
        ring.AddComponent<RengasIlmestys>().rengas = rengas;
        vase = Thing("Vase"); vase.AddComponent<BreakThisWithBallTouch>();
        rock = Thing("rock for grab");
        ball = Thing("Ball", "Ballero");
        l.Points.numeroitavat = new[] { lamp, ring, vase };
    }

    LevelScene StartWithHint(int power)
    {
        var l = Level(power: power, more: HintObjects);
        l.Points.NextSceneGo();
        Host.RunUntil(() => l.Points.ready.activeSelf, 600);
        Host.RunFor(0.6f);
        Assert.True(l.Points.HelpIsOn);
        // Power 4 numbers two of the objects; the other power used here numbers all three.
        Assert.Equal(power == 4 ? 2 : 3, GameObject.FindGameObjectsWithTag("Apunumero").Length);
        LevelScene.Tap();
        Host.RunUntil(() => l.Move.movementon, 600);
        return l;
    }

    /// <summary>
    /// Builds a Collision2D from the bumper's collider, sends it as an OnCollisionEnter2D message,
    /// and then runs a frame so the handler's effects show.
    /// </summary>
    static void Bump(GameObject thing, GameObject by) { thing.SendMessage("OnCollisionEnter2D", new Collision2D(by.GetComponent<Collider2D>())); Host.Step(); }

    [Fact]
    public void AHintNumbersItsStepsAndEachDoneInOrderMovesToTheNext()
    {
        var l = StartWithHint(4);   // the small clue: the first two steps
        Assert.Same(lamp, l.Points.nextKerattava);
        Bump(lamp, rock);
        Assert.Same(ring, l.Points.nextKerattava);
        LevelScene.Touch(ring);
        Host.Step();
        Assert.True(ring.transform.Find("Rengas").gameObject.activeSelf);
        // Once the two numbered steps are done there is no next target, the counter stands at 2
        // and help stays on; the vase never got a number.
        Assert.Null(l.Points.nextKerattava);
        Assert.Equal(2, l.Points.nextLaskuri);
        Assert.True(l.Points.HelpIsOn);
        Assert.Null(vase.GetComponent<OrderNumberSkripti>());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AStepDoneOutOfOrderEndsTheHint()
    {
        var l = StartWithHint(5);
        // The vase is the third step, so hitting it first with the ball breaks it (its renderer is
        // turned off) and turns help off.
        Bump(vase, ball);
        Assert.False(vase.GetComponent<SpriteRenderer>().enabled);
        Assert.False(l.Points.HelpIsOn);
        Assert.Null(l.Points.nextKerattava);
        Bump(lamp, rock);
        // After the hint has ended, a correct first bump no longer advances the counter from 0.
        Assert.Equal(0, l.Points.nextLaskuri);
        Assert.All(new[] { lamp, ring, vase }, g => Assert.False(g.GetComponent<OrderNumberSkripti>().enabled));
    }
}
