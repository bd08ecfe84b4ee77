using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;
using static LevelScene;

/// <summary>Job 5: mechanisms the arm works.</summary>
public class MechanismTests : GameTest
{
    readonly ITestOutputHelper o;
    public MechanismTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void ArmPullsHandleAndHatchOpens()
    {
        AfterMenu(server);
        GameObject hatch = null, handle = null;
        var l = Play("Olohuone1", s =>
        {
            hatch = Go("Hatch");
            hatch.AddComponent<SpriteRenderer>();
            hatch.AddComponent<Rigidbody2D>().isKinematic = true;
            hatch.AddComponent<HingeJoint2D>();
            handle = Draggable("Handle", new Vector3(0, -2, 0), "CollusionObject");
            handle.transform.SetParent(hatch.transform);
            var os = handle.AddComponent<OpenSomethingScript>();
            os.fridge1hatch2null3 = 2; os.puffORhatch = hatch;
        });
        l.StartPlaying();
        Host.RunFor(0.5f);
        o.WriteLine($"trail {l.Roll.trailrender.centerPositions.Count}");
        Touch(handle);
        Input.SetKey(KeyCode.Z, true); Host.Step(); Input.SetKey(KeyCode.Z, false);
        o.WriteLine($"grab {l.Hand.GrabThisObject} rolling {l.Roll.rollingback} trail {l.Roll.trailrender.centerPositions.Count} opening {handle.GetComponent<OpenSomethingScript>()?.openingthehatch}");
        bool gone = Host.RunUntil(() => !handle, 600);
        o.WriteLine($"gone {gone} t {Time.time} kin {hatch.GetComponent<Rigidbody2D>().isKinematic} motor {hatch.GetComponent<HingeJoint2D>().useMotor} rolling {l.Roll.rollingback} trail {l.Roll.trailrender.centerPositions.Count} fast {l.Roll.HowFastRollBack}");
        foreach (var e in Host.Exceptions) o.WriteLine(e.ToString());
        foreach (var e in Host.Log.Where(x => x.Contains("rror"))) o.WriteLine(e);
    }

    static void Enter(GameObject g, GameObject c) => g.SendMessage("OnTriggerEnter2D", c.GetComponent<Collider2D>());
    static void Exit(GameObject g, GameObject c) => g.SendMessage("OnTriggerExit2D", c.GetComponent<Collider2D>());

    [Fact]
    public void CraneSwitch()
    {
        KytkinNappiJutskaPutska k = null; GameObject box = null, weight = null;
        Host.Build(() =>
        {
            var sw = Go("Kytkin"); Sound(sw);
            k = sw.AddComponent<KytkinNappiJutskaPutska>();
            k.thisone = sw.AddComponent<BoxCollider2D>();
            weight = Go("Paino"); k.aktivaattori = weight.AddComponent<BoxCollider2D>();
            box = k.nosturi = Go("Nosturi"); box.AddComponent<SpriteRenderer>(); Sound(box);
            for (int i = 0; i < 3; i++) box.AddComponent<BoxCollider2D>();
            k.nosturiChild = Go("Sisus", box); k.nosturiChild.AddComponent<SpriteRenderer>();
            var winch = Go("Vinssi"); Sound(winch); k.parent = winch.transform;
            k.rope1 = Go("Koysi1"); k.rope2 = Go("Koysi2");
        });
        Host.Step();
        Enter(k.gameObject, weight);
        Host.RunFor(0.3f);
        float y = box.transform.position.y;
        o.WriteLine($"y {y}");
        Exit(k.gameObject, weight);
        Host.RunFor(0.1f);
        o.WriteLine($"y {box.transform.position.y}");
        Enter(k.gameObject, weight);
        var ys = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 60; i++) { Host.Step(); ys.Add(box.transform.position.y); }
        o.WriteLine(string.Join(" ", ys));
    }
}
