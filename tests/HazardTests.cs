/*
 * Phys provides the hand-driven physics that the tests use. Body makes a sprite with a box
 * collider and a rigidbody, Hit and Enter deliver collision and trigger messages to the target
 * object only, and short extension getters fetch components. HazardTests builds breakables,
 * hazards, critters and lights, either in a level through Play or in an empty scene through
 * Host.Build. Each test sends hits and triggers in a fixed order, with Host.Step between where
 * timing matters, and asserts on sprites, colliders, sounds, animator triggers and destruction.
 * Exceptions collected during a test must be empty at disposal.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static LevelScene;
using static Phys;

/// <summary>Physics as the host delivers it: collisions and triggers through SendMessage, to the object hit.</summary>
static class Phys
{
    /// <summary>
    /// The body starts dynamic with a non-trigger box collider unless trigger is set; tests that
    /// need kinematic bodies set that afterwards.
    /// </summary>
    public static GameObject Body(string name, string tag = null, GameObject parent = null, bool trigger = false)
    {
        var g = Go(name, parent, tag);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<BoxCollider2D>().isTrigger = trigger;
        g.AddComponent<Rigidbody2D>();
        return g;
    }
    /// <summary>
    /// Wraps the other object's Collider2D in a Collision2D. DontRequireReceiver lets a target
    /// without a handler ignore the message instead of erroring.
    /// </summary>
    public static void Hit(GameObject target, GameObject other, string m = "OnCollisionEnter2D") =>
        target.SendMessage(m, new Collision2D(other.GetComponent<Collider2D>()), SendMessageOptions.DontRequireReceiver);
    public static void Enter(GameObject target, GameObject other, string m = "OnTriggerEnter2D")
    {
        Collider2D own = target.GetComponent<Collider2D>(), c = other.GetComponent<Collider2D>();
        // Keeps the target's Touching list in step with the messages. Exit removes the collider,
        // and enter or stay adds it at most once. The update is skipped when the target has no
        // Collider2D.
        if (own) { if (m == "OnTriggerExit2D") own.Touching.Remove(c); else if (!own.Touching.Contains(c)) own.Touching.Add(c); }
        target.SendMessage(m, c, SendMessageOptions.DontRequireReceiver);
    }
    public static void Exit(GameObject target, GameObject other) => Enter(target, other, "OnTriggerExit2D");
    public static bool Playing(GameObject g) => g.GetComponent<AudioSource>().isPlaying;
    public static Rigidbody2D Rb(this GameObject g) => g.GetComponent<Rigidbody2D>();
    public static Animator Anim(this GameObject g) => g.GetComponent<Animator>();
    public static SpriteRenderer Sr(this GameObject g) => g.GetComponent<SpriteRenderer>();
    public static Rigidbody2D Rb(this Component c) => c.gameObject.Rb();
    public static Animator Anim(this Component c) => c.gameObject.Anim();
    public static SpriteRenderer Sr(this Component c) => c.gameObject.Sr();
    public static HingeJoint2D Hj(this GameObject g) => g.GetComponent<HingeJoint2D>();
    public static HingeJoint2D Hj(this Component c) => c.GetComponent<HingeJoint2D>();
    public static PolygonCollider2D Poly(this GameObject g) => g.GetComponent<PolygonCollider2D>();
    public static PolygonCollider2D Poly(this Component c) => c.GetComponent<PolygonCollider2D>();
    public static BoxCollider2D Box(this GameObject g) => g.GetComponent<BoxCollider2D>();
    public static BoxCollider2D Box(this Component c) => c.GetComponent<BoxCollider2D>();
    public static Outline Ol(this GameObject g) => g.GetComponent<Outline>();
    public static Outline Ol(this Component c) => c.GetComponent<Outline>();
}

/// <summary>Job 6: breakables and hazards, and the light effects.</summary>
public class HazardTests : GameTest, IDisposable
{
    /// <summary>
    /// The messages are copied before the base Dispose runs and asserted after it, so cleanup
    /// happens even when the assertion fails.
    /// </summary>
    void IDisposable.Dispose() { var ex = Host.Exceptions.Select(e => e.Message).ToList(); Dispose(); Assert.Empty(ex); }

    [Fact]
    public void FootKicksArmOutOfLevel()
    {
        AfterMenu(server);
        GameObject foot = null;
        var l = Play("Olohuone2", s =>
        {
            foot = Body("Jalka", null, null, true);
            foot.AddComponent<Animator>().enabled = false;
            foot.AddComponent<Jalkaa>();
        });
        l.StartPlaying();
        Host.RunFor(0.5f);
        Touch(foot);
        var snd = l.Roll.sounds;
        Assert.True(foot.Anim().enabled);
        Assert.True(Playing(snd.crash[0]) && Playing(snd.pain[1]));
        // The Jalkaa component is expected to be gone one step after the kick.
        Host.Step();
        Assert.Null(foot.GetComponent<Jalkaa>());
        Assert.True(Host.RunUntil(() => Current != l, 3000));
        Assert.Equal("Olohuone2", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
    }

    /// <summary>
    /// Pieces start inactive under their parent, with a sprite and a rigidbody, so a test can check
    /// that breaking activates them.
    /// </summary>
    static GameObject Child(string name, GameObject parent) { var g = Go(name, parent); g.AddComponent<SpriteRenderer>(); g.AddComponent<Rigidbody2D>(); g.SetActive(false); return g; }

    [Theory]
    [InlineData(1, "splatted")]
    [InlineData(3, "flatsplatted")]
    public void EggBreaksOnTheFallAfterItWasLifted(int floorContacts, string piece)
    {
        GameObject egg = null, shelf = null, floor = null, hand = null; SplatOnFall s = null;
        Host.Build(() =>
        {
            egg = Body("TuhoutuuHelposti", "CollusionObject");
            Sound(egg); Sound(egg);
            s = egg.AddComponent<SplatOnFall>();
            (s.splatted, s.flatsplatted, s.firstsplat) = (Child("splatted", egg), Child("flatsplatted", egg), Child("crack", egg));
            egg.AddComponent<DropSound>().sounds = new[] { Go("Kops") };
            Sound(s.GetComponent<DropSound>().sounds[0]);
            shelf = Body("Hylly", "Scenery"); floor = Body("Lattia", "Scenery"); hand = Body("Hand", "Player");
        });
        Host.Step();
        // The hand contact and the stay on the shelf come first. splat stays false until the shelf
        // contact ends a step later.
        Hit(egg, hand); Hit(egg, shelf, "OnCollisionStay2D");
        Host.Step();
        Assert.False(s.splat);
        Hit(egg, shelf, "OnCollisionExit2D");
        Host.Step();
        Assert.True(s.splat);
        Hit(egg, hand);
        Assert.True(egg.Sr().enabled);
        // Enter does not add the same floor to Touching twice, but every call still sends
        // OnTriggerEnter2D. The egg therefore sees 1 or 3 messages, which choose splatted or
        // flatsplatted.
        for (int i = 0; i < floorContacts; i++) Enter(egg, floor);
        Hit(egg, floor);
        Assert.False(egg.Box().enabled);
        Host.RunFor(0.05f);
        Assert.False(egg.Sr().enabled);
        var shown = piece == "splatted" ? s.splatted : s.flatsplatted;
        Assert.True(shown.activeSelf);
        // The shown piece is expected to be detached from the egg, yet it is still expected to be
        // destroyed with it 0.5 s later.
        Assert.Null(shown.transform.parent);
        // The egg's second AudioSource is expected to play only for the flat splat.
        Assert.Equal(piece == "flatsplatted", egg.GetComponents<AudioSource>()[1].isPlaying);
        Assert.True(Playing(egg.GetComponent<DropSound>().sounds[0]));
        Host.RunFor(0.5f);
        Assert.True(egg == null && s.splatted == null);
    }

    [Fact]
    public void BlenderTakesFruitInRecipeOrderAndWrongFruitLoses()
    {
        AfterMenu(server);
        GameObject finish = null, lid = null;
        var l = Play("Baby3", s =>
        {
            Go("Blender").AddComponent<Blender>();
            lid = Body("CollideriBlenderille");
            finish = Go("Resepti", null, "Finish"); finish.AddComponent<Animator>(); Sound(finish);
        });
        l.StartPlaying();
        // Each fruit is a CollusionFruit body with SplatOnFall, created after the level starts.
        GameObject Fruit(string n) { var f = Body(n, "CollusionFruit"); f.AddComponent<SplatOnFall>(); return f; }
        var pineapple = Fruit("pineapple");
        Host.Step();
        Hit(pineapple, lid);
        Host.Step();
        // Pineapple is taken as the first recipe item. It is destroyed, scores 1 point and fires
        // the Resepti trigger "1".
        Assert.True(pineapple == null);
        Assert.Equal(1, l.Points.tellPoints());
        Assert.Equal(new[] { "1" }, finish.Anim().Triggers);
        Assert.True(Playing(finish));
        // A banana in the wrong order adds no point, and the level is expected to reload with one
        // death.
        Hit(Fruit("banana"), lid);
        Assert.Equal(1, l.Points.tellPoints());
        Assert.True(Host.RunUntil(() => Current != l, 3000));
        Assert.Equal(1, PlayerPrefs.GetInt("Leveldeaths"));
    }

    /// <summary>
    /// A kinematic body with two inactive piece children and a separate break sound, which the
    /// tests expect to play when the body breaks.
    /// </summary>
    static DangerZone Breakable(string name, string tag = "Scenery")
    {
        var g = Body(name, tag);
        g.Rb().isKinematic = true;
        var d = g.AddComponent<DangerZone>();
        d.child = Child("palat", g); d.childsecond = Child("palat2", g);
        d.sprite = d.child.Sr(); d.spritetwo = d.childsecond.Sr();
        d.breaksound = Sound(Go("Rikki"));
        return d;
    }

    [Fact]
    public void ToolsBombsAndExplosionsBreakThingsButTheTrailDoesNot()
    {
        DangerZone pizza = null, castle = null, topBox = null, glass = null; GameObject knife = null, kdtb = null, trail = null, hammer = null, blast = null, ball = null, crate = null;
        Host.Build(() =>
        {
            pizza = Breakable("pizzaBreakableD"); castle = Breakable("SandCastle"); topBox = Breakable("rope_and_box_only_box"); glass = Breakable("Lasi");
            glass.gameObject.layer = 16;
            trail = Body("Trail", "Tool"); hammer = Body("Vasara", "Tool"); knife = Body("Knife", "Tool");
            kdtb = Body("Naru", null, null, true); kdtb.AddComponent<KnifeDestroysTopBox>().topBox = topBox.gameObject;
            blast = Body("explosion", "Explosion", null, true); blast.AddComponent<Explosion>();
            ball = Body("Pallo"); ball.layer = 8; ball.transform.position = new Vector3(2, 0, 0); ball.AddComponent<HingeJoint2D>();
            crate = Body("Laatikko"); crate.layer = 13; crate.transform.position = new Vector3(0, -3, 0); crate.Rb().isKinematic = true;
        });
        Host.Step();
        Hit(pizza.gameObject, trail);
        Enter(castle.gameObject, hammer);
        Host.Step();
        // A hit from the trail and a trigger enter from the hammer must both leave the pizza and
        // the castle intact; only the hammer collisions below break them.
        Assert.False(pizza.destroyingItself || castle.destroyingItself);
        Hit(pizza.gameObject, hammer);
        Hit(castle.gameObject, hammer);
        Enter(kdtb, knife);
        // The explosion trigger is entered by each body in turn. The ball at x = 2 is expected to
        // lose its hinge and move in +x, and the crate at y = -3 to turn dynamic and move down,
        // away from the blast at the origin.
        foreach (var o in new[] { ball, crate, glass.gameObject }) Enter(blast, o);
        foreach (var d in new[] { pizza, castle, topBox, glass })
        {
            Assert.True(d.destroyingItself);
            Assert.False(d.Sr().enabled || d.Box().enabled);
            Assert.True(d.child.activeSelf && d.breaksound.isPlaying);
        }
        Assert.False(ball.Hj().enabled);
        Assert.True(ball.Rb().velocity.x > 0);
        Assert.False(crate.Rb().isKinematic);
        Assert.True(crate.Rb().velocity.y < 0);
        Host.RunFor(0.6f);
        // All four breakables are expected to be destroyed within 0.6 s of breaking.
        Assert.True(pizza == null && castle == null && topBox == null && glass == null);
    }

    [Fact]
    public void BombTicksThenExplodesAndToolboxBlowsUpOnImpact()
    {
        DestroyWithTime bomb = null, toolbox = null; DangerZone shelf = null;
        Host.Build(() =>
        {
            var b = Body("Bomb", "CollusionObject");
            b.AddComponent<CircleCollider2D>(); b.AddComponent<Animator>().enabled = false; b.AddComponent<Outline>();
            bomb = b.AddComponent<DestroyWithTime>();
            bomb.explosionsound = Sound(b); Sound(b);
            bomb.explosion = Body("explosion", "Explosion", b, true); bomb.explosion.AddComponent<CircleCollider2D>(); bomb.explosion.SetActive(false);
            bomb.explos = new[] { Go("Pum1"), Go("Pum2") }; foreach (var p in bomb.explos) Sound(p);
            var t = Body("Toolbox", "Tool"); t.AddComponent<Animator>();
            toolbox = t.AddComponent<DestroyWithTime>();
            toolbox.explosion = Child("explosion", t); toolbox.explos = new GameObject[0];
            shelf = Breakable("Baby7_shelf (1)");
        });
        Host.Step();
        // StartDestroy retags the bomb as TickingBomb. The explosion is expected between 2.4 s and
        // 2.6 s, after which the bomb's sprite is cleared.
        bomb.StartDestroy();
        Assert.Equal("TickingBomb", bomb.tag);
        Assert.True(bomb.explosionsound.isPlaying && bomb.Anim().enabled);
        Host.RunFor(2.4f);
        Assert.False(bomb.explosion.activeSelf);
        Host.RunFor(0.2f);
        Assert.True(bomb.explosion.activeSelf && bomb.explos.Any(Playing));
        Assert.Null(bomb.Sr().sprite);
        // The message to the toolbox comes first and only plays rightHit. The shelf's hit from the
        // toolbox then activates the toolbox's explosion.
        Hit(toolbox.gameObject, shelf.gameObject);
        Assert.Equal(new[] { "rightHit" }, toolbox.Anim().Triggers);
        Hit(shelf.gameObject, toolbox.gameObject);
        Assert.True(toolbox.explosion.activeSelf);
        Host.RunFor(1.1f);
        Assert.True(bomb == null && toolbox == null);
    }

    [Fact]
    public void TrapMachineShootsSparksThatBurstOnWallsAndFadeOnTheArm()
    {
        ProjectileSpawner trap = null; GameObject wall = null, hand = null;
        // The spark prefab is tagged Pushable, so each spawned copy can be found by tag.
        var spark = Host.NewPrefab("Spark");
        spark.tag = "Pushable";
        spark.AddComponent<SpriteRenderer>(); spark.AddComponent<PolygonCollider2D>().isTrigger = true; spark.AddComponent<Rigidbody2D>();
        spark.AddComponent<Animator>(); Sound(spark);
        spark.AddComponent<SparkLauncher>();
        spark.AddComponent<Projectile>().sprite = spark.Sr();
        Host.Build(() =>
        {
            trap = Go("TrapMachine").AddComponent<ProjectileSpawner>();
            (trap.projectile, trap.spawnspeed, trap.timeLeft, trap.y) = (spark.transform, 1, 1, 3);
            wall = Body("Seina", "Scenery"); hand = Body("Hand", "Player");
        });
        var shots = new System.Collections.Generic.List<(GameObject g, float number)>();
        for (int i = 0; i < 3 * 60 + 5; i++)
        {
            Host.Step();
            // Except drops sparks already recorded, so each spark is listed once, with the
            // projectileNumber at the step it first appeared.
            var now = GameObject.FindGameObjectsWithTag("Pushable").Except(shots.Select(x => x.g)).ToList();
            foreach (var g in now) shots.Add((g, trap.projectileNumber));
        }
        Assert.Equal(3, shots.Count);
        // Three sparks are expected, numbered 2, 3 and 1 and moving right, left and straight up
        // respectively.
        Assert.Equal(new float[] { 2, 3, 1 }, shots.Select(x => x.number));
        Vector2 V(int i) => shots[i].g.Rb().velocity;
        Assert.True(V(0).x > 0 && V(1).x < 0 && V(2).x == 0 && V(2).y > 0);
        // The spark hitting the wall is expected to fire Destroy, stop and play its sound. The
        // spark hitting the hand is expected to lose its collider with no trigger.
        Enter(shots[0].g, wall);
        Enter(shots[1].g, hand);
        Assert.Equal(new[] { "Destroy" }, shots[0].g.Anim().Triggers);
        Assert.True(V(0) == Vector2.zero && Playing(shots[0].g));
        Assert.False(shots[1].g.Poly().enabled);
        Assert.Empty(shots[1].g.Anim().Triggers);
        Host.RunFor(0.3f);
        // The spark on the hand goes first, the wall burst by 0.6 s, and the upward spark lasts
        // until the 15 s run ends.
        Assert.True(shots[1].g == null && shots[0].g != null);
        Host.RunFor(0.3f);
        Assert.True(shots[0].g == null && shots[2].g != null);
        Host.RunFor(15);
        Assert.True(shots[2].g == null);
    }

    [Fact]
    public void CrittersAndProps()
    {
        GameObject player = null, web = null, spider = null, ratZone = null, rat = null, blast = null, car = null, bottle = null, prop = null, floor = null;
        Host.Build(() =>
        {
            player = Body("Hand", "Player"); player.transform.position = new Vector3(3, 3, 0);
            spider = Body("Hamahakki"); web = Body("Seitti", null, null, true);
            web.AddComponent<SpiderScript>().spida = spider;
            rat = Body("Rotta"); rat.AddComponent<Animator>(); Sound(rat);
            ratZone = Body("RatRunneri", null, null, true); ratZone.AddComponent<SpiderScript>().spida = rat;
            blast = Body("explosion", "Explosion", null, true);
            car = Body("Auto"); car.Rb().velocity = new Vector2(10, 0); car.AddComponent<KnockPulloSlowDownThis>();
            bottle = Body("Pullo", "NotYetPullo");
            prop = Body("Kirja"); prop.AddComponent<DropSound>().sounds = new[] { Go("Kops") }; Sound(prop.GetComponent<DropSound>().sounds[0]);
            floor = Body("Lattia", "Scenery");
        });
        Host.Step();
        var before = spider.transform.rotation;
        // The player staying in the web is expected to rotate the spider, and the blast staying in
        // it to push the spider upward.
        Enter(web, player, "OnTriggerStay2D");
        Assert.NotEqual(before, spider.transform.rotation);
        Enter(web, blast, "OnTriggerStay2D");
        Assert.True(spider.Rb().velocity.y > 0);
        // The rat is expected to get ScaryHuman at once, with its sound delayed. After 1.1 s the
        // zone is gone and the sound plays; 2 s later the rat is gone.
        Enter(ratZone, player);
        Assert.Equal(new[] { "ScaryHuman" }, rat.Anim().Triggers);
        Assert.False(Playing(rat));
        Host.RunFor(1.1f);
        Assert.True(Playing(rat) && ratZone == null);
        Host.RunFor(2);
        Assert.True(rat == null);

        // Two hits from the bottle take the car from 10 to 2 in x, set its drag to 0.9, and push
        // the bottle toward -x.
        Hit(car, bottle); Hit(car, bottle);
        Assert.Equal(2, car.Rb().velocity.x, 3);
        Assert.Equal(0.9f, car.Rb().drag);
        Assert.True(bottle.Rb().velocity.x < 0);

        var kops = prop.GetComponent<DropSound>().sounds[0];
        Hit(prop, floor);
        Hit(prop, floor, "OnCollisionStay2D");
        Hit(prop, player); Hit(prop, player, "OnCollisionExit2D");
        // The first floor hit, the stay and the hand contact play nothing. Only the floor hit
        // after the floor contact ends plays the drop sound.
        Assert.False(Playing(kops));
        Hit(prop, floor, "OnCollisionExit2D");
        Hit(prop, floor);
        Assert.True(Playing(kops));
    }

    [Fact]
    public void LightEffectsKeepFlickering()
    {
        LightsOut lamp = null; Discolightboogie disco = null; ProjectorLights proj = null;
        Host.Build(() =>
        {
            lamp = Go("Lamppu").AddComponent<LightsOut>(); lamp.gameObject.AddComponent<SpriteRenderer>();
            lamp.valot = Go("Valot"); lamp.iani = Sound(Go("Surina"));
            disco = Go("Disko").AddComponent<Discolightboogie>();
            SpriteRenderer R(string n) { var r = Go(n).AddComponent<SpriteRenderer>(); r.enabled = false; return r; }
            (disco.s1, disco.s2, disco.s3, disco.s4) = (R("d1"), R("d2"), R("d3"), R("d4"));
            proj = Go("Projektori").AddComponent<ProjectorLights>();
            (proj.light1, proj.light2) = (Go("Valo1"), Go("Valo2"));
        });
        // Counters taken over 720 steps: steps with the lamp sprite off, changes of the light's y
        // angle, projector swaps, disco sprites lit and alpha values of s1.
        int lampOff = 0, angles = 0, projSwaps = 0; var lit = new System.Collections.Generic.HashSet<string>(); var alphas = new System.Collections.Generic.HashSet<float>();
        bool was = proj.light1.activeSelf; float y = lamp.valot.transform.eulerAngles.y;
        for (int i = 0; i < 12 * 60; i++)
        {
            Host.Step();
            if (!lamp.Sr().enabled) lampOff++;
            if (lamp.valot.transform.eulerAngles.y != y) { angles++; y = lamp.valot.transform.eulerAngles.y; }
            if (proj.light1.activeSelf != was) { projSwaps++; was = proj.light1.activeSelf; }
            // In every step exactly one projector light is active, and exactly one disco sprite is
            // enabled.
            Assert.NotEqual(proj.light1.activeSelf, proj.light2.activeSelf);
            var on = new[] { disco.s1, disco.s2, disco.s3, disco.s4 }.Where(r => r.enabled).ToList();
            Assert.Single(on);
            lit.Add(on[0].name); alphas.Add(disco.s1.color.a);
        }
        // The lamp must go dark in at least one step, and its light must turn at least 4 times.
        Assert.True(lampOff > 0 && angles >= 4);
        Assert.True(projSwaps > 100);
        Assert.Equal(4, lit.Count);
        // All four disco sprites light over the run, and s1's alpha must range both below 0.4 and
        // above 0.75.
        Assert.True(alphas.Min() < 0.4f && alphas.Max() > 0.75f);
    }
}
