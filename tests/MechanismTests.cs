/*
 * Exercises level mechanisms that the arm, or objects pushed about, set off, using small objects
 * built inside a scene. Level loads a scene with extra objects and lets the arm stretch for a
 * second. Handle and Lever attach an OpenSomethingScript with a mode number and target objects,
 * and Pull touches a handle and holds Z for a single step. Tests then advance time through Host
 * and check bodies, hinge motors, animators, outlines and which objects were destroyed. Tests
 * built with Host.Build skip the level and drive the objects directly with Enter, Exit and Hit
 * messages. Teardown fails a test if the host logged any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelScene;
using static Phys;

/// <summary>Job 5: mechanisms the arm works.</summary>
public class MechanismTests : GameTest, IDisposable
{
    /// <summary>
    /// The messages are copied before the base Dispose runs and asserted only afterwards, so
    /// teardown still happens when exceptions were logged.
    /// </summary>
    void IDisposable.Dispose() { var ex = Host.Exceptions.Select(e => e.Message).ToList(); Dispose(); Assert.Empty(ex); }

    /// <summary>A level whose extra objects come from build; play starts and the arm stretches a while.</summary>
    LevelScene Level(string scene, Action build)
    {
        AfterMenu(server);
        var l = Play(scene, s => build());
        l.StartPlaying();
        Host.RunFor(1);
        return l;
    }
    /// <summary>The arm touches a handle and Z grabs it (GrabAndPull hands it to OpenSomethingScript.JumpToScene).</summary>
    static void Pull(GameObject handle)
    {
        Touch(handle);
        // Z is down for exactly one step, enough for the grab to hand the handle over.
        Input.SetKey(KeyCode.Z, true); Host.Step(); Input.SetKey(KeyCode.Z, false);
    }
    /// <summary>
    /// Creates a draggable at (0, -2, 0) carrying an OpenSomethingScript. mode goes into
    /// fridge1hatch2null3 and hatch into puffORhatch. When a parent is given the handle is
    /// reparented under it, as the hatch tests do with the hatch itself.
    /// </summary>
    static OpenSomethingScript Handle(string name, int mode, GameObject hatch, GameObject parent = null)
    {
        var h = Draggable(name, new Vector3(0, -2, 0));
        if (parent) h.transform.SetParent(parent.transform);
        var os = h.AddComponent<OpenSomethingScript>();
        (os.fridge1hatch2null3, os.puffORhatch) = (mode, hatch);
        return os;
    }
    /// <summary>
    /// Kinematic body whose hinge motor is set to speed 50; the swing-back test expects the motor
    /// to run at -50 and then return to 50.
    /// </summary>
    static GameObject Hinged(string name, GameObject parent = null)
    {
        var g = Go(name, parent);
        g.AddComponent<SpriteRenderer>(); g.AddComponent<PolygonCollider2D>();
        g.AddComponent<Rigidbody2D>().isKinematic = true;
        g.AddComponent<HingeJoint2D>().motor = new JointMotor2D { motorSpeed = 50 };
        return g;
    }

    [Fact]
    public void ArmPullsHandleAndHatchOpens()
    {
        GameObject hatch = null; OpenSomethingScript handle = null;
        // Mode 2: the pull sets HowFastRollBack to 21, makes the hatch dynamic and turns its motor
        // on. The handle is destroyed within 600 steps, and the rewind then ends with the speed
        // back at 1.
        var l = Level("Olohuone1", () => { hatch = Hinged("Hatch"); handle = Handle("Handle", 2, hatch, hatch); });
        Pull(handle.gameObject);
        Assert.Equal(21, l.Roll.HowFastRollBack);
        Assert.True(handle.openingthehatch);
        Assert.False(hatch.Rb().isKinematic);
        Assert.True(hatch.Hj().useMotor);
        Assert.True(Host.RunUntil(() => handle == null, 600));
        Assert.False(l.Roll.rollingback);
        Assert.Equal(1, l.Roll.HowFastRollBack);
    }

    [Fact]
    public void HatchSwingingIntoTheArmSnapsBackShut()
    {
        GameObject hatch = null, trail = null; OpenSomethingScript handle = null;
        var l = Level("Olohuone1", () =>
        {
            hatch = Hinged("Hatch"); hatch.AddComponent<HurtsTrail>();
            handle = Handle("Handle", 2, hatch, hatch);
        });
        trail = l.Roll.trailrender.trail;
        Pull(handle.gameObject);
        Host.RunUntil(() => !l.Roll.rollingback, 300);
        // The hatch is turned to 40 degrees and the handle's box is disabled before the trail hits
        // it. The hit switches the polygon off and runs the motor at -50. After 0.8 s the
        // colliders, rotation, motor speed, motor flag and kinematic body are all back as before.
        hatch.transform.rotation = Quaternion.Euler(0, 0, 40);
        handle.Box().enabled = false;
        Hit(hatch, trail);
        Assert.False(hatch.Poly().enabled);
        Host.RunFor(0.1f);
        Assert.Equal(-50, hatch.Hj().motor.motorSpeed);
        Host.RunFor(0.8f);
        var j = hatch.Hj();
        Assert.True(hatch.Poly().enabled && handle.Box().enabled);
        Assert.True(!j.useMotor && j.motor.motorSpeed == 50 && hatch.Rb().isKinematic);
        Assert.Equal(Quaternion.identity, hatch.transform.rotation);
    }

    [Fact]
    public void FridgeHandleJumpsTheDoorAndGrandmasKitchenChanges()
    {
        GameObject door = null, puff = null, old = null, nu = null, tomato = null;
        var l = Level("Mummola1Part1", () =>
        {
            // Mode 1 with a puff: the Kahva pull runs the door motor and hides its outline. Later
            // the door and puff are destroyed, the old mug is hidden, the new mug and second shelf
            // are active, and the tomato's splat flag is set.
            door = Hinged("Fridge_handle"); door.AddComponent<Outline>();
            puff = Go("puff"); puff.AddComponent<Outline>(); puff.SetActive(false);
            Handle("Kahva", 1, puff).vipu = door;
            var mug = Go("Mug").AddComponent<MummolaExtra>();
            mug.vanha = old = Body("Vanha"); old.AddComponent<PolygonCollider2D>();
            (mug.hylly1, mug.hylly2) = (Body("Hylly1"), Body("Hylly2"));
            mug.uusi = nu = Go("Uusi"); mug.hylly1kaks = Go("Hylly1b"); mug.hylly2kaks = Go("Hylly2b");
            foreach (var g in new[] { nu, mug.hylly1kaks, mug.hylly2kaks }) g.SetActive(false);
            tomato = Body("tomat (1)"); tomato.AddComponent<SplatOnFall>();
        });
        Pull(GameObject.Find("Kahva"));
        Assert.True(door.Hj().useMotor);
        Assert.False(door.Ol().enabled);
        Assert.True(Host.RunUntil(() => door == null, 600));
        Host.RunFor(0.6f);
        Assert.True(puff == null);
        Assert.False(old.Sr().enabled || old.Poly().enabled);
        Assert.True(nu.activeSelf && GameObject.Find("Hylly2b"));
        Assert.True(tomato.GetComponent<SplatOnFall>().splat);
    }

    [Fact]
    public void RopeHandleDropsTheShelfAndItsLoadSlides()
    {
        GameObject rope = null, vipu = null, box = null;
        var l = Level("Baby3", () =>
        {
            // Mode 3: the rope and lever hinges start disabled and the box kinematic. The pull
            // enables both hinges, frees all three bodies and flips the rope's gravityScale from 2
            // to -2.
            rope = Hinged("RopeThing"); rope.Hj().enabled = false;
            rope.Rb().gravityScale = 2;
            vipu = Hinged("Vipu"); vipu.Hj().enabled = false;
            box = Body("Laatikko"); box.Rb().isKinematic = true;
            rope.AddComponent<Slippery>().liukuvat = new[] { box.Rb() };
            rope.AddComponent<GetObjectDoingSomething>();
            Handle("Naru", 3, rope).vipu = vipu;
        });
        var handle = GameObject.Find("Naru");
        Pull(handle);
        foreach (var g in new[] { rope, vipu, box }) Assert.False(g.Rb().isKinematic);
        Assert.True(rope.Hj().enabled && vipu.Hj().enabled);
        Assert.Equal(-2, rope.Rb().gravityScale);
        Assert.True(Host.RunUntil(() => handle == null, 600));
    }

    static GameObject Thing(string name, bool active = true, GameObject parent = null)
    {
        // Sprite, a disabled Animator and a sound, so tests can check that a mechanism enabled the
        // animator or started it playing.
        var g = Go(name, parent); g.AddComponent<SpriteRenderer>(); g.AddComponent<Animator>().enabled = false; Sound(g); g.SetActive(active);
        return g;
    }
    /// <summary>Lets go of what the arm touched, and lets it stretch again before the next pull.</summary>
    static void Release(GameObject g) { if (g) Touch(g, false, "OnTriggerExit2D"); Host.RunFor(1); }

    [Fact]
    public void WedgedDoorStaysLockedAndFreeDoorOpensWakingTheElf()
    {
        GameObject locked = null, door = null, kahva = null, tonttu = null, fake = null, cart = null, lukko = null, wedge = null, stop = null;
        OpenSomethingScript a = null, b = null;
        var l = Level("Eldercare2", () =>
        {
            // Two mode-4 doors. The wedge staying in the OVISTOP trigger changes handle a's mode
            // to 55; its pull then plays LUKKO while Ovi1's animator stays off.
            locked = Thing("Ovi1"); door = Thing("Ovi2"); door.AddComponent<PolygonCollider2D>(); Go("Lukko", door);
            a = Handle("Kahva1", 4, locked); b = Handle("Kahva2", 4, door);
            b.vipu = kahva = Thing("AukiKahva", false); b.howLongHatchGetback = 40;
            cart = Thing("Karry"); b.gameObject.AddComponent<StarttaaKarry>().karry = cart;
            tonttu = Thing("TONTTU"); tonttu.AddComponent<TonttuScripti>();
            fake = Go("VALEKAHVA"); lukko = Thing("LUKKO");
            wedge = Body("Kiila"); stop = Body("Ovistoppari", null, null, true); stop.AddComponent<OVISTOP>().ovilukko = a.gameObject;
        });
        Enter(stop, wedge, "OnTriggerStay2D");
        Assert.Equal(55, a.fridge1hatch2null3);
        Pull(a.gameObject);
        Assert.True(Playing(lukko));
        Assert.True(Host.RunUntil(() => a == null, 600));
        Assert.False(locked.Anim().enabled);
        // Release(null) only waits a second, so the arm can stretch before the second pull.
        Release(null);
        // Handle b opens its door: door animation, collider off, the elf wakes, AukiKahva is shown
        // and VALEKAHVA hidden. Once b is destroyed the cart plays and the Lukko child is gone.
        // With howLongHatchGetback at 40, AukiKahva is destroyed within five more seconds.
        Pull(b.gameObject);
        Assert.True(door.Anim().enabled && Playing(door));
        Assert.False(door.Poly().enabled);
        Assert.True(tonttu.Anim().enabled && Playing(tonttu));
        Assert.True(kahva.activeSelf && !fake.activeSelf);
        Assert.True(Host.RunUntil(() => b == null, 600));
        Assert.True(cart.Anim().enabled && Playing(cart));
        Assert.Equal(0, door.transform.childCount);
        Host.RunFor(5);
        Assert.True(kahva == null);
    }

    [Fact]
    public void PullHandleStartsTheCart()
    {
        GameObject box = null, cart = null, lid = null; OpenSomethingScript h = null;
        var l = Level("Rattaissa2", () =>
        {
            box = Thing("Kaappi"); box.AddComponent<Outline>(); lid = Go("Kansi", box);
            // Mode 9: the pull plays the cabinet, hides its outline and sets rewind speed 14; the
            // cart and the lid's removal wait until the handle is destroyed.
            h = Handle("Naru", 9, box);
            cart = Thing("Karry"); h.gameObject.AddComponent<StarttaaKarry>().karry = cart;
        });
        Pull(h.gameObject);
        Assert.True(box.Anim().enabled && Playing(box) && !box.Ol().enabled);
        Assert.Equal(14, l.Roll.HowFastRollBack);
        Assert.False(cart.Anim().enabled);
        Assert.True(Host.RunUntil(() => h == null, 600));
        Assert.True(lid == null && cart.Anim().enabled && Playing(cart));
    }

    /// <summary>A vending-machine lever: the base (ONLYVENDINGVIPU) whose first child is the lever the arm pulls.</summary>
    static OpenSomethingScript Lever(string name, GameObject vipu)
    {
        var bas = Thing("Automaatti"); bas.Anim().enabled = true;
        bas.AddComponent<PolygonCollider2D>(); bas.AddComponent<Outline>();
        // Mode 7 with no hatch; the lever is the base's child, and vipu names the machine the
        // lever works.
        var os = Handle(name, 7, null, bas);
        os.gameObject.AddComponent<PolygonCollider2D>(); os.gameObject.AddComponent<ToolFickle>();
        (os.vipu, os.ONLYVENDINGVIPU) = (vipu, bas);
        return os;
    }

    [Fact]
    public void ImportantLeverMovesThingsThreeTimesThenWorksTheMachine()
    {
        OpenSomethingScript lever = null; GameObject machine = null, n0 = null, n1 = null, n2 = null;
        var l = Level("Work3", () =>
        {
            machine = Thing("Kone");
            lever = Lever("vipuimportant", machine);
            var iv = lever.gameObject.AddComponent<ImportantVipuScript>();
            (iv.next0, iv.next1, iv.next2) = (n0, n1, n2) = (Go("Laatikko0"), Go("Laatikko1"), Go("Laatikko2"));
        });
        var bas = lever.ONLYVENDINGVIPU;
        var moved = new List<string>();
        // Each pull is followed by 1.5 s and a Release; x positions are formatted with the
        // invariant culture so the decimal separator is a dot. Pull 1 moves Laatikko0 to -0.6,
        // pull 2 Laatikko1 to -1.2, pull 3 Laatikko2 to -1.8, and pull 4 moves nothing.
        for (int pull = 1; pull <= 4; pull++)
        {
            Pull(lever.gameObject);
            Host.RunFor(1.5f);
            moved.Add(string.Join(" ", new[] { n0, n1, n2 }.Select(g => g.transform.position.x.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture))));
            Assert.True(lever.Poly().enabled || pull == 4);
            Release(lever.gameObject);
        }
        Assert.Equal(new[] { "-0.6 -0.6 -0.6", "-0.6 -1.2 -1.2", "-0.6 -1.2 -1.8", "-0.6 -1.2 -1.8" }, moved);
        Assert.Equal("vipuused", lever.name);
        // The machine gets DO on all four pulls but the base only three VIPUILEPOIS. After the
        // last pull the lever is named vipuused, dragging is disabled and canTake is false.
        Assert.Equal(new[] { "DO", "DO", "DO", "DO" }, machine.Anim().Triggers);
        Assert.Equal(3, bas.Anim().Triggers.Count(t => t == "VIPUILEPOIS"));
        Assert.False(lever.GetComponent<DraggableObjects>().enabled || lever.GetComponent<ToolFickle>().canTake);
    }

    [Fact]
    public void GrillCooksWhatLiesOnItWhenTheLeverIsPulled()
    {
        GrillausScripti grill = null; GameObject corn = null, chicken = null, flame = null, chime = null; OpenSomethingScript lever = null;
        var l = Level("Holidays1", () =>
        {
            // The grill's trigger collider; the foods are placed away at (5, 5) and reach it only
            // through Enter messages.
            var g = Thing("Grilli"); g.AddComponent<BoxCollider2D>().isTrigger = true;
            grill = g.AddComponent<GrillausScripti>();
            GameObject Food(string n) { var f = Draggable(n, new Vector3(5, 5, 0)); f.AddComponent<ToolFickle>(); return f; }
            (grill.maissi, grill.kana, grill.varras) = (corn, chicken, _) = (Food("Maissi"), Food("Kana"), Food("Varras"));
            flame = Thing("Flame"); chime = Thing("RuokaTappaja");
            lever = Lever("vipuused", g);
        });
        // Food entering the grill loses DraggableObjects one step later, and exiting restores it,
        // so only the corn is cooked: it turns to (214, 176, 0) while the chicken stays white.
        Enter(grill.gameObject, corn); Enter(grill.gameObject, chicken);
        Host.Step();
        Assert.True(corn.GetComponent<DraggableObjects>() == null && chicken.GetComponent<DraggableObjects>() == null);
        Exit(grill.gameObject, chicken);
        Assert.NotNull(chicken.GetComponent<DraggableObjects>());
        Pull(lever.gameObject);
        Assert.True(Playing(flame) && grill.Anim().enabled);
        Host.RunFor(1.3f);
        Assert.Equal(new Color32(214, 176, 0, 255), (Color32)corn.Sr().color);
        Assert.Equal(Color.white, chicken.Sr().color);
        Assert.True(Playing(chime));
        // Cooking gives one point, and two more seconds add none; the grill animator gets
        // RILLAAMORE once.
        Assert.Equal(1, l.Points.tellPoints());
        Host.RunFor(2);
        Assert.Equal(1, l.Points.tellPoints());
        Assert.Equal(new[] { "RILLAAMORE" }, grill.Anim().Triggers);
    }

    [Fact]
    public void CraneSwitchLiftsTheBoxWhileHeldAndLowersItWhenLetGo()
    {
        KytkinNappiJutskaPutska k = null; GameObject box = null, weight = null;
        // Built without a level; thisone is the switch's own trigger and aktivaattori the weight's
        // collider.
        Host.Build(() =>
        {
            var sw = Body("Kytkin", null, null, true); Sound(sw);
            k = sw.AddComponent<KytkinNappiJutskaPutska>();
            k.thisone = sw.GetComponent<Collider2D>();
            weight = Body("Paino"); k.aktivaattori = weight.GetComponent<Collider2D>();
            box = k.nosturi = Thing("Nosturi");
            for (int i = 0; i < 3; i++) box.AddComponent<BoxCollider2D>();
            k.nosturiChild = Thing("Sisus", true, box);
            k.parent = Thing("Vinssi").transform;
            (k.rope1, k.rope2, k.shorterRopeWhenNeeded) = (Go("Koysi1"), Go("Koysi2"), Thing("LyhytKoysi"));
        });
        float Y() => box.transform.position.y;
        // The first Enter plays the switch and lifts the box above 0.4 in 0.3 s. A second Enter
        // lifts it no more than twice as high, and Exit drops it by over 0.4 within 0.2 s while
        // the winch plays.
        Enter(k.gameObject, weight);
        Assert.True(Playing(k.gameObject));
        Host.RunFor(0.3f);
        float once = Y();
        Assert.True(once > 0.4f);
        Enter(k.gameObject, weight);
        Host.RunFor(0.3f);
        Assert.True(Y() <= 2 * once + 1e-3);
        Exit(k.gameObject, weight);
        Host.RunFor(0.2f);
        Assert.True(Y() < 2 * once - 0.4f);
        Assert.True(Playing(k.parent.gameObject));
        // A third Enter lifts the box steadily past 1.49 within 100 steps and hides the short
        // rope. Within 0.6 s the box ends at y 0 and its animation plays.
        Enter(k.gameObject, weight);
        var ys = new List<float>();
        Assert.True(Host.RunUntil(() => { ys.Add(Y()); return Y() > 1.49f; }, 100));
        Assert.Equal(ys.OrderBy(y => y), ys);
        Assert.False(k.shorterRopeWhenNeeded.Sr().enabled);
        Host.RunFor(0.6f);
        Assert.Equal(0, Y(), 3);
        Assert.True(Playing(box));
        // Clearing both Touching lists means the next Enter meets no ongoing contact; the box then
        // fades to alpha 0 and all three of its box colliders turn off.
        weight.GetComponent<Collider2D>().Touching.Clear();
        Enter(k.gameObject, weight); k.thisone.Touching.Clear();
        Host.RunFor(0.7f);
        Assert.Equal(0, box.Sr().color.a);
        Assert.True(box.GetComponents<BoxCollider2D>().All(c => !c.enabled));
    }

    [Fact]
    public void NutsOnTheLiftLowerItAndRaiseTheWall()
    {
        AutomaattiSeinannostaja a = null;
        Host.Build(() =>
        {
            a = Body("Hissi", null, null, true).AddComponent<AutomaattiSeinannostaja>();
            a.hissitama = a.gameObject;
            a.hissituo = Thing("Seina");
            (a.gear1, a.gear2, a.gear3) = (Thing("Ratas1"), Thing("Ratas2"), Thing("Ratas3"));
            (a.nut1, a.nut2, a.bolt) = (Body("Mutteri1"), Body("Mutteri2"), Body("Pultti"));
        });
        float Lift() => a.transform.position.y;
        float Wall() => a.hissituo.transform.position.y;
        // The bolt alone lowers the lift to -0.114 and leaves the wall. Each nut lowers it by 0.95
        // and raises the wall by 4.275: one nut gives -1.064 and 4.275, two nuts -2.014 and 8.55.
        Enter(a.gameObject, a.bolt);
        Host.RunFor(0.5f);
        Assert.Equal(-0.114f, Lift(), 3);
        Assert.Equal(0, Wall());
        Enter(a.gameObject, a.nut1);
        Assert.True(Playing(a.hissituo));
        Host.RunFor(1);
        Assert.Equal(-1.064f, Lift(), 3);
        Assert.Equal(4.275f, Wall(), 3);
        // A nut on the lift is reparented to it and starts gear3 spinning; when it leaves, the
        // lift returns to -0.114.
        Assert.Same(a.transform, a.nut1.transform.parent);
        Assert.Equal(new[] { "SPINME" }, a.gear3.Anim().Triggers);
        Exit(a.gameObject, a.nut1);
        Host.RunFor(0.5f);
        Assert.Equal(-0.114f, Lift(), 3);
        Enter(a.gameObject, a.nut1); Enter(a.gameObject, a.nut2);
        Host.RunFor(1);
        Assert.Equal(-2.014f, Lift(), 3);
        Assert.Equal(8.55f, Wall(), 3);
        // By now gear1 has been triggered twice, once for each round with a nut.
        Assert.Equal(2, a.gear1.Anim().Triggers.Count);
    }

    [Fact]
    public void WedgeHoldsTheHatchAndLocksTheDoorOnlyWhileInPlace()
    {
        GameObject wedge = null, hatch = null, zone = null, stop = null, ball = null; OpenSomethingScript door = null;
        Host.Build(() =>
        {
            wedge = Body("Kiila"); wedge.AddComponent<Kiilaskripti>();
            hatch = Body("HatchSmall"); hatch.Rb().velocity = Vector2.down;
            zone = Body("Paikka", null, null, true); zone.AddComponent<BlokkaaLuukku>();
            door = Body("Ovi").AddComponent<OpenSomethingScript>(); door.fridge1hatch2null3 = 4;
            stop = Body("Stoppari", null, null, true); stop.AddComponent<OVISTOP>().ovilukko = door.gameObject;
            ball = Body("Pallo");
        });
        var w = wedge.GetComponent<Kiilaskripti>(); var rb = hatch.Rb();
        // A ball in the zone and the stop changes nothing: the wedge is not in place, the door
        // keeps mode 4, the wedge's gravityScale is 8, and the wedge hitting the hatch leaves it
        // dynamic.
        Enter(zone, ball, "OnTriggerStay2D"); Enter(stop, ball, "OnTriggerStay2D");
        Host.Step();
        Assert.False(w.paikoillaan);
        Assert.Equal(4, door.fridge1hatch2null3);
        Assert.Equal(8, wedge.Rb().gravityScale);
        Hit(wedge, hatch);
        Assert.False(rb.isKinematic);
        // Mass is set to 1 before placing the wedge. In place it stays 1 and the door's mode
        // becomes 55, and hitting the hatch freezes it fully. Leaving restores mode 4 and mass 8.
        wedge.Rb().mass = 1;
        Enter(zone, wedge, "OnTriggerStay2D"); Enter(stop, wedge, "OnTriggerStay2D");
        Host.Step();
        Assert.True(w.paikoillaan);
        Assert.Equal(55, door.fridge1hatch2null3);
        Assert.Equal(1, wedge.Rb().mass);
        Hit(wedge, hatch);
        Assert.True(rb.isKinematic && rb.velocity == Vector2.zero && rb.constraints == RigidbodyConstraints2D.FreezeAll);
        Exit(zone, wedge); Exit(stop, wedge);
        Host.Step();
        Assert.Equal(4, door.fridge1hatch2null3);
        Assert.Equal(8, wedge.Rb().mass);
    }

    [Fact]
    public void BirdhouseFallsWhenItsRopeBreaksAndPutsOutTheSkewerGlow()
    {
        GameObject house = null, rope = null, skewer = null, glow = null, axe = null;
        Host.Build(() =>
        {
            // The rope is a Scenery-tagged DangerZone. A Tool-tagged axe hitting it makes the
            // birdhouse dynamic on the next step and destroys the rope within 0.5 s; the house
            // hitting the skewer hides the glow.
            rope = Body("Naru", "Scenery"); var d = rope.AddComponent<DangerZone>();
            (d.child, d.breaksound) = (Go("Palat"), Sound(Go("Rasahdys")));
            house = Body("Linnunpönttö"); house.Rb().isKinematic = true;
            house.AddComponent<Lintukoto>().rope = rope;
            skewer = Body("Skewer"); glow = Go("Hehku", skewer); glow.AddComponent<SpriteRenderer>(); glow.AddComponent<GlowSpinner>();
            axe = Body("Kirves", "Tool");
        });
        Host.Step();
        Assert.True(house.Rb().isKinematic);
        Hit(rope, axe);
        Host.Step();
        Assert.False(house.Rb().isKinematic);
        Hit(house, skewer);
        Assert.False(glow.Sr().enabled);
        Host.RunFor(0.5f);
        Assert.True(rope == null);
    }

    [Fact]
    public void BallPushedByTheArmTipsTheBinAndStopsOnTheFloorForANewOne()
    {
        GameObject ball = null, bin = null, floor = null, shelf = null;
        var l = Level("Huvipuisto2", () =>
        {
            // The ball carries a 3D Collider and Rigidbody; being touched plays its sound, hides
            // its outline for under 0.5 s and sends it upward.
            ball = Body("Pallo", "Ballero"); Sound(ball); ball.AddComponent<Animator>(); ball.AddComponent<Outline>();
            ball.AddComponent<Collider>(); ball.AddComponent<Rigidbody>().velocity = Vector3.right; ball.AddComponent<BalleroScript>();
            bin = Body("Roskis"); Sound(bin); bin.AddComponent<Outline>();
            var k = bin.AddComponent<KaatuvaRoskis>(); k.Jointti = bin.AddComponent<HingeJoint2D>(); k.Jointti.enabled = false;
            floor = Go("Lattia", null, "Scenery"); floor.AddComponent<Stopme>();
            shelf = Go("Hylly"); shelf.AddComponent<Stopme>();
        });
        Touch(ball);
        Assert.True(Playing(ball));
        Host.Step();
        Assert.False(ball.Ol().enabled);
        Assert.True(ball.Rb().velocity.y > 0);
        Host.RunFor(0.5f);
        Assert.True(ball.Ol().enabled);
        // Two hits enable the bin's hinge with its motor and hide the outline. The motor is still
        // on after 0.3 s and off by 1.6 s, when the body is frozen.
        Hit(bin, ball); Hit(bin, ball);
        var j = bin.Hj();
        Assert.True(j.enabled && j.useMotor && !bin.Ol().enabled);
        Host.RunFor(0.3f);
        Assert.True(Playing(bin) && j.useMotor);
        Host.RunFor(1.3f);
        Assert.False(j.useMotor);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, bin.Rb().constraints);
        // The audio is stopped first, so the shelf collision visibly plays it again. The floor
        // collision then stops the ball, fires Kekkuulio and plays the fanfare.
        ball.GetComponent<AudioSource>().Stop();
        shelf.SendMessage("OnCollisionEnter", new Collision(ball.GetComponent<Collider>()));
        Assert.True(Playing(ball));
        floor.SendMessage("OnCollisionEnter", new Collision(ball.GetComponent<Collider>()));
        Assert.Equal(Vector3.zero, ball.GetComponent<Rigidbody>().velocity);
        Assert.Equal(new[] { "Kekkuulio" }, ball.Anim().Triggers);
        Assert.True(l.Roll.sounds.fanfare.isPlaying);
        // About two seconds later a second Ballero exists at (0, 0, -2), and the old ball is
        // destroyed within half a second more.
        Host.RunFor(2.1f);
        var balls = GameObject.FindGameObjectsWithTag("Ballero");
        Assert.Equal(2, balls.Length);
        Assert.Contains(balls, b => b.transform.position == new Vector3(0, 0, -2));
        Host.RunFor(0.5f);
        Assert.True(ball == null);
    }

    [Fact]
    public void GrabbingTheRockingChairRocksItAndAPitBallIsReplacedOnce()
    {
        GameObject chair = null, seat = null, pitBall = null;
        // Prefab the pit ball copies when grabbed.
        var spare = Host.NewPrefab("Pallo");
        var l = Level("Olohuone3", () =>
        {
            seat = Body("Istuin"); seat.Rb().isKinematic = true;
            chair = Draggable("Kiikkutuoli", new Vector3(0, 2, 0));
            chair.AddComponent<DropSound>().sounds = new GameObject[0]; chair.AddComponent<Kiikkustuolissa>().kiikkutuali = seat;
            pitBall = Draggable("Pallomeri", new Vector3(3, 3, 0)); pitBall.AddComponent<ToolFickle>();
            pitBall.AddComponent<TeePalloistaPalloja>().pallo = spare;
        });
        // Grabbing the chair makes its seat's body dynamic.
        Touch(chair);
        Assert.False(seat.Rb().isKinematic);
        Touch(chair, false, "OnTriggerExit2D");
        // The pit ball is moved off its built spot before it is grabbed. Two grabs with an exit
        // between them make only one copy, and it appears at (3, 3, 0), where the ball was built.
        pitBall.transform.position = new Vector3(1, 1, 0);
        Touch(pitBall);
        Touch(pitBall, false, "OnTriggerExit2D"); Touch(pitBall);
        var made = GameObject.FindObjectsOfType<Transform>().Where(t => t.name == "Pallo(Clone)").ToList();
        Assert.Single(made);
        Assert.Equal(new Vector3(3, 3, 0), made[0].position);
    }
}
