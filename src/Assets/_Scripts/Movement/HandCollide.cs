/*
 * Handles what happens when the player's hand touches something in a 2D level. The trigger and
 * collision callbacks look at the other object's tag, the scene name and the shared rollingback
 * and deathrollingback flags on RollBackPositions. From these they push a ball, take a bottle, or
 * cost a hit point through StartLoseRollBack. A lost hit point either rewinds the hand a short way
 * along its recorded path (TakeHitRollBack) or, at zero hit points, rewinds it fully and reloads
 * the scene (rollbackhand). Every rewind goes through PopStack, which pops rotations from
 * rollbackpositions.rotationstack and moves the hand to the trail's first centre position.
 * Finishing a level runs StartVictoryRollBack and VICTORYrollbackhand: they store the best stretch
 * length and death count, raise the saved levelselect, show the score board, wait for canIContinue
 * and then load the next scene or a boss scene.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FyberPlugin;


/// <summary>
/// Expects a PolygonCollider2D on this object, a child SpriteRenderer and Animator, and scene
/// objects tagged PicStorage plus objects named Ads and Canvas. Awake and the end-of-level code
/// look these up without null checks.
/// </summary>
public class HandCollide : MonoBehaviour
{
    /// <summary>
    /// Shared rewind state used throughout: the rollingback and deathrollingback flags,
    /// rotationstack, trailrender, HowFastRollBack, and the movement, sounds and grabber helpers.
    /// </summary>
    public RollBackPositions rollbackpositions;
    /// <summary>
    /// While true, wall, HurtsArm and untagged contacts cost no hit point. GimmeABreak clears it
    /// when a hold ends.
    /// </summary>
    public bool touchMe;

    /// <summary>
    /// Object currently held by the hand. GimmeABreak releases it and sets it to null, and its wait
    /// loop keeps polling it until another script clears it.
    /// </summary>
    public GameObject GrabThisObject;
    /// <summary>
    /// Hand animator that receives the Hurt, Point, PushBall, BackToBusiness triggers and the Grab
    /// integer.
    /// </summary>
    public Animator animaattori;
    /// <summary>
    /// Stop flag shared by the three rewind loops. A loop sets it to 1 once rotationstack is empty,
    /// and only TakeHitRollBack sets it back to 0, because the other two loops end in a scene load.
    /// </summary>
    private int counter;
    private Vector3[] PositionalArray;
    private Quaternion[] RotationalArray;
    public GameObject thumb;
    /// <summary>
    /// Guard so StartGimmeABreak never runs two GimmeABreak coroutines at once.
    /// </summary>
    public bool gimmeabreaksingleton;
    /// <summary>
    /// When true, trigger contacts with walls and unknown objects do not start a lose rollback. It
    /// is toggled through DieFromWalls and DontDieFromWalls.
    /// </summary>
    private bool dontDieFromWalls;
    /// <summary>
    /// Set once the hand is down to its last hit point. Update then pulses the hand, thumb and
    /// trail colours every frame.
    /// </summary>
    private bool sykkimys;
    /// <summary>
    /// Build index loaded by BeforeTheEnd after a normal level win. Awake sets it to the active
    /// scene's index plus one.
    /// </summary>
    public int nextscene;
    /// <summary>
    /// Per-frame colour step for the pulse in Update. Its sign flips at the ends of the 0.59–0.8
    /// range.
    /// </summary>
    private float ix;
    /// <summary>
    /// Bruise overlay. It is hidden on Awake and on each hit, then shown again after a non-Glove
    /// hit rewind.
    /// </summary>
    public GameObject bruise;
    /// <summary>
    /// Polled by the victory coroutine's wait loops. It is set by AllowContinue, either at once or
    /// after the hint banner.
    /// </summary>
    public bool canIContinue;
    /// <summary>
    /// Cached active scene name used for every scene-specific branch. The victory code swaps it to
    /// "Pff" or "Aff" for a moment to break its wait loops.
    /// </summary>
    public string nameofscene = string.Empty;
    /// <summary>
    /// Arm trail object tinted by the pulse in Update. It is found among HurtsArm objects by
    /// material name and may stay null.
    /// </summary>
    private GameObject traili;
    /// <summary>
    /// Scene captured when the victory starts. The levelselect ladder is checked against this
    /// value.
    /// </summary>
    Scene scenenimi;
    /// <summary>
    /// Keeps the HURTME counter from rising more than once per instance, however many Explosion
    /// triggers arrive.
    /// </summary>
    private bool pommiachi;

    /// <summary>
    /// PicStorage object that holds the FreeToPlay and ScoreStore components used for stamina,
    /// bonus and best results.
    /// </summary>
    public GameObject store;

    /// <summary>
    /// Sprite whose blue channel drives the pulse in Update.
    /// </summary>
    public GameObject handi;

    /// <summary>
    /// Magpie speed saved before a Glove boss rewind freezes it, and restored afterwards.
    /// </summary>
    private float harakkaspeedi;
    /// <summary>
    /// Set when this run beats the stored best result. The scoreboard code then posts the score
    /// instead of calling Pikkaa.
    /// </summary>
    public bool VoittoKotiin;
    /// <summary>
    /// Holds BeforeTheEnd in its wait for the end-level ad. paastaPalkahasta clears it after 5
    /// seconds.
    /// </summary>
    public bool loppumainos;

    /// <summary>
    /// Per-scene setup. It requests a banner, caches scene data and finds the PicStorage store that
    /// later code depends on.
    /// </summary>
    private void Awake()
    {
        BannerRequester.Create()
        .WithNetworkSize(AdMobNetworkBannerSizes.BANNER)
        .Request();

        // From build index 31 upward, any leftover object tagged TutorialCard is removed.
        if (SceneManager.GetActiveScene().buildIndex > 30 && GameObject.FindGameObjectWithTag("TutorialCard"))
        {
            Destroy(GameObject.FindGameObjectWithTag("TutorialCard"));
        }

        bruise.SetActive(false);
        // animaattori is assigned twice. The child Animator found two lines below is the value
        // that stays.
        animaattori = rollbackpositions.hand.gameObject.GetComponent<Animator>();
        nextscene = SceneManager.GetActiveScene().buildIndex + 1;
        animaattori = this.GetComponentInChildren<Animator>();
        // Keeps nameofscene in step with the loaded scene, whatever value was serialised in the
        // inspector.
        if (nameofscene != SceneManager.GetActiveScene().name)
        {
            nameofscene = SceneManager.GetActiveScene().name;
        }
        ix = 0.002f;
        // FindGameObjectWithTag returns null when no PicStorage exists, and the next line would
        // then throw.
        store = GameObject.FindGameObjectWithTag("PicStorage");
        store.GetComponent<FreeToPlay>().StaminaPaiva();
    }

    /// <summary>
    /// Returns true when wall deaths are switched off, which is the value of dontDieFromWalls.
    /// </summary>
    public bool CanIDieFromWalls()
    {
        return dontDieFromWalls;
    }

    public void DieFromWalls()
    {
        dontDieFromWalls = false;
    }

    public void DontDieFromWalls()
    {
        dontDieFromWalls = true;
    }

    /// <summary>
    /// Gives the hand and thumb the low-health tint (1, 0.8, 0.8) and starts the pulse in Update.
    /// It is used for the explosion hit, which leaves one hit point.
    /// </summary>
    public void SykkiTrue()
    {
        GetComponentInChildren<SpriteRenderer>().color = new Color(1, .8f, .8f);
        thumb.GetComponent<SpriteRenderer>().color = new Color(1, .8f, .8f);
        sykkimys = true;
    }

    /// <summary>
    /// Holds the editor-only skip key and the low-health colour pulse.
    /// </summary>
    void Update()
    {
        // In the Windows editor, holding Z saves startanimation and loads the next build index.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKey(KeyCode.Z))
            {
                PlayerPrefs.SetInt("startanimation", 1);
                PlayerPrefs.Save();
                rollbackpositions.escape();
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }

        }

        if (sykkimys)
        {
            // Flips the step direction at the ends of the range. Starting from blue 0.8 with ix
            // 0.002, 0.8 is not above 0.8, so the value falls 0.798, 0.796 and so on until it
            // drops below 0.59. Then ix becomes -0.002 and the value climbs again.
            if (handi.GetComponent<SpriteRenderer>().color.b < 0.59f)
            {
                ix = -ix;
            }
            if (handi.GetComponent<SpriteRenderer>().color.b > 0.8f)
            {
                ix = -ix;
            }
            // Green and blue are set together, so the tint runs between pale and strong red.
            handi.GetComponent<SpriteRenderer>().color = new Color(1f, (handi.GetComponent<SpriteRenderer>().color.b - ix), (handi.GetComponent<SpriteRenderer>().color.b - ix), 1);
            // Reads handi after it has already been updated this frame, so the thumb runs one step
            // ahead. With handi at 0.798 and ix at 0.002, the thumb gets 0.796.
            thumb.GetComponent<SpriteRenderer>().color = new Color(1f, (handi.GetComponent<SpriteRenderer>().color.b - ix), (handi.GetComponent<SpriteRenderer>().color.b - ix), 1);
            // traili is null when TakeHitRollBack found no HurtsArm with the matching material.
            if (traili != null)
            {
                traili.GetComponent<MeshRenderer>().material.color = new Color(1f, (handi.GetComponent<SpriteRenderer>().color.b - ix), (handi.GetComponent<SpriteRenderer>().color.b - ix), 1);
            }
        }
    }


    /// <summary>
    /// Physical hits. Scenery costs a hit point unless a rewind is running, and HurtsArm bodies are
    /// released to move.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Scenery")
        {
            if ((rollbackpositions.rollingback == false && rollbackpositions.deathrollingback == false))
            {
                StartLoseRollBack(false);
            }
        }

        // This runs even during a rewind, so the struck HurtsArm object always becomes dynamic.
        if (collision.gameObject.tag == "HurtsArm")
        {
            collision.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }

    }

    void OnCollisionStay2D(Collision2D other)
    {
    }

    /// <summary>
    /// Continuous overlap check. Walls cost a hit point only when no rewind is running, touchMe is
    /// false and wall deaths are on.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (rollbackpositions.deathrollingback == false && rollbackpositions.rollingback == false && touchMe == false && dontDieFromWalls == false)
        {
            // Layer 9 and untagged colliders count as walls here, as well as Scenery and HurtsArm.
            if (other.gameObject.tag == "Scenery" || other.gameObject.layer == 9 || other.gameObject.tag == "Untagged" || other.gameObject.tag == "HurtsArm") //Scenery == seinä
            {
                if (other.gameObject.tag == "HurtsArm")
                {
                    other.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                }
                StartLoseRollBack(false);
            }
        }
    }

    /// <summary>
    /// Entry-trigger dispatcher by tag. Tags listed with empty bodies are deliberately ignored by
    /// the hand.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        // An explosion ignores the rewind flags. Hit points are forced to 1 before
        // StartLoseRollBack takes one more away, so the hit lands at 0 and ends in the full
        // rollbackhand reload.
        if (other.gameObject.tag == "Explosion")
        {
            PointsScript.instance.hitpoints = 1;
            SykkiTrue();
            StartLoseRollBack(false);
            // HURTME is incremented at most once per instance because of pommiachi. The HasKey
            // guard only seeds the key with 0.
            if (!pommiachi)
            {
                if (!PlayerPrefs.HasKey("HURTME"))
                {
                    PlayerPrefs.SetInt("HURTME", 0);
                }
                PlayerPrefs.SetInt("HURTME", PlayerPrefs.GetInt("HURTME") + 1);
                pommiachi = true;
            }
        }
        // StartLoseRollBack sets deathrollingback, so an explosion handled above skips this whole
        // chain in the same call.
        if (rollbackpositions.deathrollingback == false && rollbackpositions.rollingback == false)
        {
            if (other.tag == "Collectible")
            {
            }
            else if (other.tag == "Pullo")
            {
            }
            else if (other.tag == "HeavyBallero" && (nameofscene == "ChildBoss" || nameofscene == "YoungBoss"))
            {
                // Boss-scene bottle pickup. The magpie gets the "eipulloa" trigger and the bottle
                // is parented to this hand and hidden, while the "ukulele" sprite is shown.
                other.gameObject.GetComponent<HarakanLiikuttaja>().harakka1.GetComponent<Animator>().SetTrigger("eipulloa");
                other.gameObject.GetComponent<HarakanLiikuttaja>().pulleropullo.transform.SetParent(this.transform);
                other.gameObject.GetComponent<HarakanLiikuttaja>().pulleropullo.GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("ukulele").GetComponent<SpriteRenderer>().enabled = true;
                // The bottle must be retagged before the Find on the next line, because that Find
                // looks the bottle up by the Pullo tag.
                other.gameObject.GetComponent<HarakanLiikuttaja>().pulleropullo.tag = "Pullo";
                // Calls DraggableObjects.OnTriggerEnter2D directly with this hand's collider, so
                // the bottle reacts as if the hand had entered it.
                GameObject.FindGameObjectWithTag("Pullo").GetComponent<DraggableObjects>().OnTriggerEnter2D(this.gameObject.GetComponent<Collider2D>());
            }
            else if (other.tag == "NotYetPullo" && (nameofscene == "ChildBoss" || nameofscene == "YoungBoss"))
            {
                // Same pickup as the HeavyBallero branch, but the magpie controller is found by
                // the name "Harakanliikutin" instead of through the touched object.
                GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().harakka1.GetComponent<Animator>().SetTrigger("eipulloa");
                GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().pulleropullo.transform.SetParent(this.transform);
                GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().pulleropullo.GetComponent<SpriteRenderer>().enabled = false;
                GameObject.Find("ukulele").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().pulleropullo.tag = "Pullo";
                GameObject.FindGameObjectWithTag("Pullo").GetComponent<DraggableObjects>().OnTriggerEnter2D(this.gameObject.GetComponent<Collider2D>());
            }
            else if (other.gameObject.tag == "Player")
            {
            }
            else if (other.gameObject.tag == "DangeZone")
            {
                StartLoseRollBack(false);
            }
            else if (other.gameObject.tag == "WebZone")
            {
            }
            else if (other.gameObject.tag == "SpiderZone")
            {
            }
            else if (other.gameObject.tag == "TickingBomb")
            {
            }
            else if (other.gameObject.tag == "Explosion")
            {
                StartLoseRollBack(false);

            }
            else if (other.gameObject.tag == "Pushable")
            {
            }
            else if (other.gameObject.tag == "Ballero")
            {
                // Ball contact plays the ball's sound and hands the push to PushBallWait.
                other.GetComponent<BalleroScript>().playSound();
                StartCoroutine(PushBallWait(other.gameObject));
            }
            else if (other.tag == "CollusionObject")
            {
            }
            else if (other.tag == "Tool")
            {
            }
            else if (other.tag == "CollusionFruit")
            {
            }
            else if (other.tag == "HitWater")
            {

                // Water uses the noHurtSound path, which counts Totaldeaths and skips the crash
                // sound; the pain sound is then played here.
                StartLoseRollBack(true);
                rollbackpositions.sounds.PlayPainSound();
            }
            else if (other.tag == "HurtsArm")
            {
                if (touchMe == false && dontDieFromWalls == false)
                {
                    StartLoseRollBack(false);
                }
            }
            else
            {
                // Any other tag costs a hit point unless touchMe or dontDieFromWalls is set. If
                // the other collider belongs to a hand (on itself or a parent), that hand rolls
                // back as well. For example, two hands touching both rewind.
                if (touchMe == false && dontDieFromWalls == false)
                {
                    if (other.gameObject.GetComponent<HandCollide>())
                    {
                        other.gameObject.GetComponent<HandCollide>().StartLoseRollBack(false);
                    }
                    else if (other.gameObject.GetComponentInParent<HandCollide>())
                    {
                        other.gameObject.GetComponentInParent<HandCollide>().StartLoseRollBack(false);
                    }

                    StartLoseRollBack(false);
                }
            }
        }
    }

    /// <summary>
    /// Pauses hand movement, applies a push to the touched ball along the hand's up direction, then
    /// resumes movement after about 0.41 seconds. During a rewind it only pushes.
    /// </summary>
    IEnumerator PushBallWait(GameObject oz)
    {
        // Turns the ball into a dynamic body so the forces below take effect.
        oz.GetComponent<Rigidbody2D>().isKinematic = false;
        // Puts the physics step and turn speed back to the same values StartLoseRollBack and
        // GimmeABreak use, if something else changed them.
        if (rollbackpositions.movement.turnspeed != 3.5f)
        {
            Time.fixedDeltaTime = 0.025f;
            rollbackpositions.movement.turnspeed = 3.5f;
        }
        // The ball's glow stays off for the push and comes back after the waits below.
        oz.GetComponent<BalleroScript>().balleroGlow = false;
        if (!rollbackpositions.rollingback)
        {
            rollbackpositions.movement.SetVelocityZero();
            // With help on, the ball due next in the collect order counts one more hit
            // (sohimiskerrat) and the order is recomputed through LaskeUudet.
            if (PointsScript.instance.HelpIsOn == true)
            {
                // A ball with OrderNumberSkripti that is not next calls Lopeta when its pair order
                // (pariorderi) is ahead of nextLaskuri. A ball with maximisohimiset 1 always
                // qualifies. One with 2 or 3 qualifies only while sohimiskerrat is at most 1.
                if (oz.GetComponent<OrderNumSohittu>() && oz == PointsScript.instance.nextKerattava)
                {
                    oz.GetComponent<OrderNumSohittu>().sohimiskerrat++;
                    PointsScript.instance.LaskeUudet();
                }
                else if (oz.GetComponent<OrderNumberSkripti>() && oz != PointsScript.instance.nextKerattava)
                {
                    if (oz.GetComponent<OrderNumSohittu>().maximisohimiset == 1 && oz.GetComponent<OrderNumberSkripti>().pariorderi > PointsScript.instance.nextLaskuri)
                    {
                        oz.GetComponent<OrderNumberSkripti>().Lopeta();
                    }
                    if (oz.GetComponent<OrderNumSohittu>().maximisohimiset == 2 && oz.GetComponent<OrderNumSohittu>().sohimiskerrat <= 1 && oz.GetComponent<OrderNumberSkripti>().pariorderi > PointsScript.instance.nextLaskuri)
                    {
                        oz.GetComponent<OrderNumberSkripti>().Lopeta();
                    }
                    if (oz.GetComponent<OrderNumSohittu>().maximisohimiset == 3 && oz.GetComponent<OrderNumSohittu>().sohimiskerrat <= 1 && oz.GetComponent<OrderNumberSkripti>().pariorderi > PointsScript.instance.nextLaskuri)
                    {
                        oz.GetComponent<OrderNumberSkripti>().Lopeta();
                    }
                }
            }
            animaattori.SetTrigger("PushBall");
            // The ball's velocity is halved first, and the result decides the push size. For
            // example, (0.8, 0) becomes (0.4, 0) with magnitude 0.4, which is below 0.5, so the
            // constraints are cleared and a force of 260 is used. A faster ball keeps its
            // constraints and gets 170.
            oz.GetComponent<Rigidbody2D>().velocity = oz.GetComponent<Rigidbody2D>().velocity / 2;
            if (oz.GetComponent<Rigidbody2D>().velocity.magnitude < 0.5)
            {
                oz.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
                oz.GetComponent<Rigidbody2D>().AddForce(transform.up * 260);
                yield return new WaitForSeconds(.01f);

            }
            else
            {
                oz.GetComponent<Rigidbody2D>().AddForce(transform.up * 170);
                yield return new WaitForSeconds(.01f);
            }
            // The hand stays still for this delay before the glow returns and StartTheDamnThing
            // restarts movement.
            yield return new WaitForSeconds(.4f);
            oz.GetComponent<BalleroScript>().balleroGlow = true;
            rollbackpositions.movement.StartTheDamnThing();
        }
        else if (rollbackpositions.rollingback == true)
        {
            // During a rewind the hand is not paused. The ball is unfrozen and pushed with force
            // 300 straight away.
            oz.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            oz.GetComponent<Rigidbody2D>().AddForce(transform.up * 300);
        }

    }

    /// <summary>
    /// Starts GimmeABreak only when none is running. The flag is cleared inside GimmeABreak's
    /// grabbed-object branch, after its waits.
    /// </summary>
    public void StartGimmeABreak()
    {
        if (!gimmeabreaksingleton)
        {
            gimmeabreaksingleton = true;
            StartCoroutine(GimmeABreak());
        }
    }

    /// <summary>
    /// Ends a grab and rewinds the hand a short way. It first releases the held object and then,
    /// unless the hand is still touching an object, restores the object's colliders and physics and
    /// pops about 15 trail positions.
    /// </summary>
    public IEnumerator GimmeABreak()
    {
        rollbackpositions.movement.turnspeed = 3.5f;
        Time.fixedDeltaTime = 0.025f;
        // Stops RollBackPositions coroutines so none of them runs while the grab is being undone.
        rollbackpositions.StopAllCoroutines();

        if (GrabThisObject != null)
        {
            if (GrabThisObject.GetComponentInChildren<GlowSpinner>())
            {
                GrabThisObject.GetComponentInChildren<GlowSpinner>().KillGlow();
            }
            // In Mummola1Part1 the first child of the scene's "FridgeHandle" object is removed
            // when its clone is released.
            if (nameofscene == "Mummola1Part1" && GrabThisObject.name == "FridgeHandle(Clone)")
            {
                Destroy(GameObject.Find("FridgeHandle").transform.GetChild(0).gameObject);
            }
            if (GrabThisObject.GetComponent<Outline>())
            {
                GrabThisObject.GetComponent<Outline>().enabled = false;
            }
            // The held object is frozen while the waits below run, and is made dynamic again
            // further down.
            if (GrabThisObject.GetComponent<Rigidbody2D>())
            {
                GrabThisObject.GetComponent<Rigidbody2D>().isKinematic = true;
            }
            // For the listed scene and clone-name pairs, the coroutine waits in 1-second steps for
            // as long as that object is still held. The loop ends only when GrabThisObject becomes
            // null or a different object, which happens outside this method.
            while ((nameofscene == "Mummola1Part1" && GrabThisObject != null && GrabThisObject.name == "FridgeHandle(Clone)") || (nameofscene == "Treehouse2" && GrabThisObject != null && GrabThisObject.name == "Vipu(Clone)") || (nameofscene == "Party3" && GrabThisObject != null && GrabThisObject.name == "Kahva(Clone)") || (nameofscene == "Holidays3" && GrabThisObject != null && GrabThisObject.name == "Kahva(Clone)") || (nameofscene == "Eldercare1" && GrabThisObject != null && GrabThisObject.name == "GEEZE(Clone)"))
            {
                yield return new WaitForSeconds(1);

            }

            // Short pause before the hold is treated as over and a new StartGimmeABreak is
            // allowed.
            yield return new WaitForSeconds(.9f);
            gimmeabreaksingleton = false;


        }
        // If the hand is still touching an object, nothing is released or rewound past this point.
        if (rollbackpositions.touchingobject == false)
        {
            if (GrabThisObject && GrabThisObject.GetComponent<OpenSomethingScript>())
            {
                if (GrabThisObject.GetComponent<BoxCollider2D>())
                {
                    // Re-enables the opened part's collider by type. The part named ChairBack is
                    // special-cased to the scene object named "Handle".
                    if (GrabThisObject.GetComponent<OpenSomethingScript>().puffORhatch.name != "ChairBack")
                    {
                        GrabThisObject.GetComponent<OpenSomethingScript>().puffORhatch.GetComponentInChildren<BoxCollider2D>().enabled = true;
                    }
                    else
                    {
                        GameObject.Find("Handle").GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
                if (GrabThisObject.GetComponent<PolygonCollider2D>())
                {
                    // The polygon collider of the opened part is not re-enabled when that part is
                    // named "explosion" or when the scene is Work3.
                    if (GrabThisObject.GetComponent<OpenSomethingScript>().puffORhatch && GrabThisObject.GetComponent<OpenSomethingScript>().puffORhatch.name != "explosion" && nameofscene != "Work3")
                    {
                        GrabThisObject.GetComponent<OpenSomethingScript>().puffORhatch.GetComponentInChildren<PolygonCollider2D>().enabled = true;
                    }
                    // For the vending lever, the child's polygon collider is enabled and the
                    // lever's own polygon collider is disabled, so they swap.
                    if (GrabThisObject.GetComponent<OpenSomethingScript>().ONLYVENDINGVIPU != null)
                    {
                        GrabThisObject.GetComponent<OpenSomethingScript>().ONLYVENDINGVIPU.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
                        GrabThisObject.GetComponent<OpenSomethingScript>().ONLYVENDINGVIPU.GetComponent<PolygonCollider2D>().enabled = false;
                    }
                }
                if (GrabThisObject.GetComponent<EdgeCollider2D>())
                {
                    GrabThisObject.GetComponent<OpenSomethingScript>().puffORhatch.GetComponentInChildren<EdgeCollider2D>().enabled = true;
                }
            }
            // The released object falls and rotates freely again.
            if (GrabThisObject && GrabThisObject.GetComponent<Rigidbody2D>())
            {
                GrabThisObject.GetComponent<Rigidbody2D>().isKinematic = false;
                GrabThisObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            }

            // The object's drop sound is muted briefly through its own coroutine so the release
            // makes no noise.
            if (GrabThisObject && GrabThisObject.GetComponent<DropSound>())
            {
                StartCoroutine(GrabThisObject.GetComponent<DropSound>().cancelsoundsforasec());
            }
            GrabThisObject = null;

            animaattori.SetInteger("Grab", 0);

            touchMe = false;

            // rollingback is set during the pop loop, so the collision handlers ignore contacts
            // made while the hand moves back.
            rollbackpositions.rollingback = true;

            // Pops until the trail's centerPositions count is 15 below its starting count or the
            // rotation stack runs out. It waits a frame between PopStack calls, each of which pops
            // HowFastRollBack entries.
            int x = rollbackpositions.trailrender.centerPositions.Count;
            while (rollbackpositions.trailrender.centerPositions.Count > x - 15 && rollbackpositions.rotationstack.Count != 0)
            {
                PopStack();
                yield return new WaitForSeconds(0);
            }
            // After the short rewind the hand gets a period of immunity through
            // StartImmortalityWait.
            rollbackpositions.rollingback = false;
            rollbackpositions.StartImmortalityWait();
        }
    }

    /// <summary>
    /// Costs one hit point and starts a rewind. It resets the physics step and turn speed, stops
    /// running coroutines (including any PushBallWait or GimmeABreak), freezes the hand, drops the
    /// held object and disables this collider. It then picks TakeHitRollBack, or rollbackhand at
    /// zero hit points.
    /// </summary>
    public void StartLoseRollBack(bool noHurtSound)
    {
        // The noHurtSound path (water) is counted in Totaldeaths. The other path plays crash and
        // pain sounds instead.
        if (noHurtSound == true)
        {
            PlayerPrefs.SetInt("Totaldeaths", PlayerPrefs.GetInt("Totaldeaths") + 1);
            PlayerPrefs.Save();
        }
        Time.fixedDeltaTime = 0.025f;
        rollbackpositions.movement.turnspeed = 3.5f;
        // Decremented before any checks below, so they see the new value. For example, 3 becomes
        // 2, which can fire the Point animation in a boss scene.
        PointsScript.instance.hitpoints--;
        // Cancels this object's coroutines, so an already running TakeHitRollBack is replaced by
        // the new one started below.
        StopAllCoroutines();
        rollbackpositions.StopAllCoroutines();
        rollbackpositions.movement.SetVelocityZero();
        // A hand whose name contains "Glove" skips the bruise, the animations and the thumb.
        if (!this.gameObject.name.Contains("Glove"))
        {
            bruise.SetActive(false);
        }
        if (!this.gameObject.name.Contains("Glove"))
        {

            // In a boss scene, a noHurtSound hit that leaves exactly 2 hit points plays Point
            // instead of Hurt.
            if ((nameofscene == "ChildBoss" || nameofscene == "YoungBoss" || nameofscene == "OldBoss") && noHurtSound == true && PointsScript.instance.hitpoints == 2)
            {
                animaattori.SetTrigger("Point");
            }
            else
            {
                animaattori.SetTrigger("Hurt");
            }
            thumb.SetActive(false);
        }
        if (noHurtSound == false)
        {
            rollbackpositions.sounds.PlayCrashSound();
            rollbackpositions.sounds.PlayPainSound();
        }
        // deathrollingback blocks new hit handling until a rewind finishes or the scene reloads.
        rollbackpositions.deathrollingback = true;
        rollbackpositions.grabber.DropObject();

        // The collider is disabled during the rewind, and TakeHitRollBack turns it back on before
        // immunity starts.
        GetComponent<PolygonCollider2D>().enabled = false;
        if (PointsScript.instance.hitpoints == 0)
        {
            SoundScript.instance.MusicFade();

        }

        // Zero hit points shows the ads object and rewinds the whole path before reloading. Any
        // other count rewinds only part of the path.
        if (PointsScript.instance.hitpoints == 0)
        {

            GameObject.Find("Ads").GetComponent<Ads>().Unhide();
            StartCoroutine(rollbackhand());
        }
        else
        {
            StartCoroutine(TakeHitRollBack());
        }



    }

    /// <summary>
    /// Partial rewind after a non-fatal hit. It marks low health at one hit point, picks a depth of
    /// 20, 13, 9 or 200 stack entries by hand type and scene, and pops at 7 entries per step. It
    /// then re-enables the collider and starts immunity. In boss scenes a non-Glove hit reloads the
    /// level instead.
    /// </summary>
    public IEnumerator TakeHitRollBack()
    {

        Resources.UnloadUnusedAssets();
        Time.fixedDeltaTime = 0.025f;
        rollbackpositions.movement.turnspeed = 3.5f;

        // For a normal hand, the last hit point triggers the pulse tint and a 0.65-second pause
        // before the rewind.
        if (!this.gameObject.name.Contains("Glove"))
        {
            if (PointsScript.instance.hitpoints == 1)
            {
                GetComponentInChildren<SpriteRenderer>().color = new Color(1, .8f, .8f);
                thumb.GetComponent<SpriteRenderer>().color = new Color(1, .8f, .8f);
                sykkimys = true;
                // Finds the first HurtsArm object whose material is named "Käs (Instance)" and
                // uses it as traili. Every non-matching object sets traili to null, so with no
                // match it stays null.
                if (GameObject.FindGameObjectsWithTag("HurtsArm").Length > 0)
                {
                    for (int i = 0; i < GameObject.FindGameObjectsWithTag("HurtsArm").Length; i++)
                    {
                        if (GameObject.FindGameObjectsWithTag("HurtsArm")[i].GetComponent<MeshRenderer>() && GameObject.FindGameObjectsWithTag("HurtsArm")[i].GetComponent<MeshRenderer>().material.name == "Käs (Instance)")
                        {
                            traili = GameObject.FindGameObjectsWithTag("HurtsArm")[i];
                            break;
                        }
                        else
                        {
                            traili = null;

                        }
                    }
                }
            }
            yield return new WaitForSeconds(.65f);

        }
        else
        {
            if (this.gameObject.name.Contains("Glove"))
            {
                // For a Glove hand, with HelpNumber 1 or 2 and one hit point left, the bruise and
                // the PicStorage sound are shown at once and the trail is looked up the same way.
                if (PointsScript.instance.HelpNumber == 1 || PointsScript.instance.HelpNumber == 2)
                {
                    if (PointsScript.instance.hitpoints == 1)
                    {
                        bruise.SetActive(true);
                        GameObject.Find("PicStorage").GetComponent<AudioSource>().Play();
                        if (GameObject.FindGameObjectsWithTag("HurtsArm").Length > 0)
                        {
                            for (int i = 0; i < GameObject.FindGameObjectsWithTag("HurtsArm").Length; i++)
                            {
                                if (GameObject.FindGameObjectsWithTag("HurtsArm")[i].GetComponent<MeshRenderer>() && GameObject.FindGameObjectsWithTag("HurtsArm")[i].GetComponent<MeshRenderer>().material.name == "Käs (Instance)")
                                {
                                    traili = GameObject.FindGameObjectsWithTag("HurtsArm")[i];
                                    break;
                                }
                                else
                                {
                                    traili = null;

                                }
                            }
                        }



                    }
                    yield return new WaitForSeconds(.1f);
                }
                else
                {
                    yield return new WaitForSeconds(.1f);

                }

            }
            else
            {
                yield return new WaitForSeconds(.1f);

            }
        }

        // Set again here because this coroutine can be entered without passing through
        // StartLoseRollBack.
        rollbackpositions.deathrollingback = true;

        // In boss scenes the skid sound plays only for a non-Glove hand, and only while the magpie
        // controller exists with karkuunmen false.
        if (nameofscene == "ChildBoss" || nameofscene == "YoungBoss" || nameofscene == "OldBoss")
        {
            if (GameObject.Find("Harakanliikutin"))
            {
                if (GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().karkuunmen == false)
                {
                    if (!this.gameObject.name.Contains("Glove"))
                    {
                        rollbackpositions.sounds.PlaySkidSound();
                    }
                }
            }
        }

        rollbackpositions.sounds.StretchMusicOn();

        // Rewind depth is a target stack count. With 100 rotations and a normal hand, the target
        // is 80, and steps of 7 pop 93, 86 and then 79 before the loop stops.
        int countogodown;
        if (!this.gameObject.name.Contains("Glove") && nameofscene != "ChildBoss" && nameofscene != "YoungBoss" && nameofscene != "OldBoss")
        {
            rollbackpositions.HowFastRollBack = 7;
            countogodown = rollbackpositions.rotationstack.Count - 20;
        }
        else if (!this.gameObject.name.Contains("Glove"))
        {
            if (nameofscene == "ChildBoss" || nameofscene == "YoungBoss" || nameofscene == "OldBoss")
            {
                // In boss scenes the camera is detached and disabled, so PopStack skips moveCamera
                // during this long 200-entry rewind.
                Camera.main.GetComponent<CameraScript>().camTarget = null;
                Camera.main.GetComponent<CameraScript>().enabled = false;
                rollbackpositions.HowFastRollBack = 7;
                countogodown = rollbackpositions.rotationstack.Count - 200;
            }
            else
            {

                rollbackpositions.HowFastRollBack = 7;
                countogodown = rollbackpositions.rotationstack.Count - 13;
            }
        }
        else if (this.gameObject.name.Contains("Glove"))
        {
            if (nameofscene == "ChildBoss" || nameofscene == "YoungBoss" || nameofscene == "OldBoss")
            {
                // For the Glove in a boss scene, camera following is paused and the magpie is
                // stopped at speed 0. Its speed is saved first so it can be restored after the
                // rewind.
                Camera.main.GetComponent<CameraScript>().following = false;
                rollbackpositions.HowFastRollBack = 7;
                countogodown = rollbackpositions.rotationstack.Count - 9;
                harakkaspeedi = GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().speed;
                GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().speed = 0;
            }
            else
            {
                rollbackpositions.HowFastRollBack = 7;
                countogodown = rollbackpositions.rotationstack.Count - 13;
            }
        }
        else
        {
            rollbackpositions.HowFastRollBack = 7;
            countogodown = rollbackpositions.rotationstack.Count - 13;
        }

        // Each pass pops up to HowFastRollBack entries, then waits 0.017 seconds. An empty stack
        // also ends the loop.
        while (counter == 0 && rollbackpositions.rotationstack.Count > countogodown && rollbackpositions.rotationstack.Count > 0)
        {
            if (rollbackpositions.rotationstack.Count > countogodown)
            {
                PopStack();
            }
            else
            {
                counter = 1;
            }

            yield return new WaitForSeconds(.017f);
        }
        // Boss scenes while the magpie has not fled: a Glove hand resumes play here, and a normal
        // hand reloads the level. Both paths end with yield break and skip the common ending
        // below.
        if (nameofscene == "ChildBoss" || nameofscene == "YoungBoss" || nameofscene == "OldBoss")
        {
            if (GameObject.Find("Harakanliikutin"))
            {
                if (GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().karkuunmen == false)
                {
                    if (this.gameObject.name.Contains("Glove"))
                    {
                        this.GetComponent<PolygonCollider2D>().enabled = true;
                        counter = 0;
                        rollbackpositions.sounds.StretchMusicOff();
                        rollbackpositions.StopAllCoroutines();
                        StartCoroutine(rollbackpositions.ImmortalityWait());
                        // Staggered resume for the Glove. The thumb comes back after 0.3 seconds,
                        // camera following after a further 0.4, and the magpie's saved speed after
                        // another 0.4.
                        yield return new WaitForSeconds(.3f);
                        thumb.SetActive(true);
                        rollbackpositions.HowFastRollBack = 1;
                        yield return new WaitForSeconds(.4f);
                        Camera.main.GetComponent<CameraScript>().following = true;
                        StartCoroutine(Camera.main.GetComponent<CameraScript>().cameraAlmostFollow());
                        yield return new WaitForSeconds(.4f);
                        GameObject.Find("Harakanliikutin").GetComponent<HarakanLiikuttaja>().speed = harakkaspeedi;
                    }
                    else
                    {
                        // A non-Glove hit in a boss scene ends the attempt. It waits for the skid
                        // sound to finish, stopping the stretch theme each frame, then records the
                        // death and reloads.
                        PointsScript.instance.HideButtons();
                        while (rollbackpositions.sounds.skid.isPlaying == true)
                        {
                            rollbackpositions.sounds.stretchtheme.Stop();
                            yield return new WaitForSeconds(0);
                        }
                        yield return new WaitForSeconds(.1f);
                        // Leveldeaths and Venypituus are saved before the reload so the stats
                        // survive it.
                        PlayerPrefs.SetInt("Leveldeaths", PlayerPrefs.GetInt("Leveldeaths") + 1);
                        PlayerPrefs.Save();
                        PlayerPrefs.SetFloat("Venypituus", rollbackpositions.venypituusfloat);
                        PlayerPrefs.Save();
                        // Power-up numbers 3 and 6 are kept across the reload; any other value is
                        // reset to 0.
                        if (PlayerPrefs.GetInt("powerupnumber") != 3 && PlayerPrefs.GetInt("powerupnumber") != 6)
                        {
                            PlayerPrefs.SetInt("powerupnumber", 0);
                            PlayerPrefs.Save();
                        }
                        rollbackpositions.escape();
                        SceneManager.LoadScene(nameofscene);
                    }


                    yield break;
                }
            }
        }

        // Common ending: the collider comes back on, the loop flag is reset for the next hit, and
        // immunity starts before the hand reappears.
        GetComponent<PolygonCollider2D>().enabled = true;
        counter = 0;
        rollbackpositions.sounds.StretchMusicOff();
        rollbackpositions.StopAllCoroutines();
        StartCoroutine(rollbackpositions.ImmortalityWait());
        yield return new WaitForSeconds(.3f);
        if (!this.gameObject.name.Contains("Glove"))
        {
            animaattori.SetTrigger("BackToBusiness");

        }
        thumb.SetActive(true);
        if (!this.gameObject.name.Contains("Glove"))
        {
            bruise.SetActive(true);
        }
        // Restores single-step popping, the rate GimmeABreak uses.
        rollbackpositions.HowFastRollBack = 1;
    }

    /// <summary>
    /// Starts the level-complete sequence. It hides the "hehku" object, requests a rewarded video,
    /// freezes the hand, fades the music and runs VICTORYrollbackhand.
    /// </summary>
    public void StartVictoryRollBack()
    {

        GameObject inimic = GameObject.Find("hehku");
        if (inimic)
        {
            inimic.SetActive(false);
        }

        // MoreStaminaAd is cleared on every win.
        PlayerPrefs.SetInt("MoreStaminaAd", 0);
        PlayerPrefs.Save();

        RewardedVideoRequester.Create()
        .NotifyUserOnCompletion(false)
          .Request();
        
        rollbackpositions.movement.turnspeed = 3.5f;
        Time.fixedDeltaTime = 0.025f;
        // The scene is captured here, before any boss-scene load, so the levelselect ladder checks
        // the level that was actually won.
        scenenimi = SceneManager.GetActiveScene();
        rollbackpositions.movement.SetVelocityZero();
        SoundScript.instance.MusicFade();
        StartCoroutine(VICTORYrollbackhand());
        GameObject.Find("Ads").GetComponent<Ads>().Unhide();
    }

    /// <summary>
    /// Moves the hand one rewind step per iteration, up to HowFastRollBack iterations. Each
    /// iteration reverses one trail vertex, rebuilds the mesh, applies the next popped rotation and
    /// places the hand at the trail's first centre position. With HowFastRollBack 7 and only 3
    /// entries left, 3 entries are popped and the other iterations do nothing.
    /// </summary>
    public void PopStack()
    {
        for (int oj = 0; oj < rollbackpositions.HowFastRollBack; oj++)
        {
            if (rollbackpositions.rotationstack.Count != 0)
            {

                // The camera is moved only while CameraScript is enabled. The boss rewind disables
                // it to hold the view still.
                if (Camera.main.GetComponent<CameraScript>().enabled)
                {
                    Camera.main.GetComponent<CameraScript>().moveCamera();
                }
                // The trail is shortened before the rotation is popped, so the position read below
                // is the new head of the trail.
                rollbackpositions.trailrender.TryReverseAddVertices();
                rollbackpositions.trailrender.SetMesh();
                

                transform.rotation = rollbackpositions.rotationstack.Pop();
                transform.position = rollbackpositions.trailrender.centerPositions.First.Value;

            }
        }
    }

    /// <summary>
    /// Fatal-hit rewind. It records the death, pops the whole rotation stack at 13 entries per
    /// step, optionally shows the bubble hint, then reloads the same scene.
    /// </summary>
    public IEnumerator rollbackhand()
    {
        PointsScript.instance.HideButtons();
        // In Sewer2, the polygon colliders of HurtsArm objects are turned off so they cannot react
        // during the rewind.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("HurtsArm").Length; i++)
        {
            GameObject cat = null;
            if (GameObject.FindGameObjectsWithTag("HurtsArm")[i])
            {
                cat = GameObject.FindGameObjectsWithTag("HurtsArm")[i];
            }

            if (cat.GetComponent<PolygonCollider2D>() && nameofscene == "Sewer2")
            {
                cat.GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        PlayerPrefs.SetInt("Leveldeaths", PlayerPrefs.GetInt("Leveldeaths") + 1);
        PlayerPrefs.Save();
        PlayerPrefs.SetFloat("Venypituus", rollbackpositions.venypituusfloat);
        PlayerPrefs.Save();
        // Pause before the rewind starts, matching the 0.65-second hurt pause in TakeHitRollBack.
        yield return new WaitForSeconds(.65f);
        rollbackpositions.deathrollingback = true;
        rollbackpositions.sounds.PlaySkidSound();
        rollbackpositions.sounds.StretchMusicOn();
        rollbackpositions.HowFastRollBack = 13;

        // Unlike the partial rewind, this loop runs until the stack is empty and only then sets
        // counter to 1.
        while (counter == 0)
        {

            if (rollbackpositions.rotationstack.Count != 0)
            {
                PopStack();
            }
            else
            {
                counter = 1;
            }
            yield return new WaitForSeconds(.017f);
        }

        // Holds the reload until the skid sound finishes, stopping the stretch theme on each frame
        // it waits.
        while (rollbackpositions.sounds.skid.isPlaying == true)
        {
            rollbackpositions.sounds.stretchtheme.Stop();
            yield return new WaitForSeconds(0);
        }
        yield return new WaitForSeconds(.1f);
        // When PointsScript asks for it, the object tagged HeavyBallero is shown as a hint bubble
        // for 1.5 seconds, given its closing trigger, and allowed 0.5 seconds to play before the
        // reload.
        if (PointsScript.instance.DoIShowBubble() == true)
        {
            GameObject bubble = GameObject.FindGameObjectWithTag("HeavyBallero");
            bubble.GetComponent<SpriteRenderer>().enabled = true;
            bubble.GetComponent<Animator>().enabled = true;
            bubble.GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1.5f);
            bubble.GetComponent<Animator>().SetTrigger("DownSyndrome");

            yield return new WaitForSeconds(.5f);
        }

        if (PlayerPrefs.GetInt("powerupnumber") != 3 && PlayerPrefs.GetInt("powerupnumber") != 6)
        {
            PlayerPrefs.SetInt("powerupnumber", 0);
            PlayerPrefs.Save();
        }
        // A pending KokoRestart is consumed once, and the reloaded scene plays its start
        // animation.
        if (PlayerPrefs.GetInt("KokoRestart") == 1)
        {
            PlayerPrefs.SetInt("KokoRestart", 0);
            PlayerPrefs.SetInt("startanimation", 1);
            PlayerPrefs.Save();
        }
        rollbackpositions.escape();
        SceneManager.LoadScene(nameofscene);


    }

    /// <summary>
    /// Counts finished levels in ShowSalesInt and may show the sale popup. The counter goes 0 to 1
    /// to 2. At 2 or more a time request is made, and only a reply containing a colon resets it to
    /// 0 and shows the popup. Any other reply leaves it at 2, so the next call tries again.
    /// </summary>
    private IEnumerator tarjouspoppi()
    {

        if (!PlayerPrefs.HasKey("ShowSalesInt"))
        {
            PlayerPrefs.SetInt("ShowSalesInt", 0);
            PlayerPrefs.Save();
        }

        int laskuri = PlayerPrefs.GetInt("ShowSalesInt");
        if (laskuri >= 2)
        {
            string GetTime = "http://time.example/gettime.php";

            WWW hs_post = new WWW(GetTime);
            yield return hs_post;// wait until the post attempt is over
            if (hs_post.text.Contains(":"))
            {
                laskuri = 0;
                PlayerPrefs.SetInt("ShowSalesInt", 0);
                PlayerPrefs.Save();
                // The popup prefab is loaded from Resources and placed under the object named
                // Canvas.
                GameObject kameni = Instantiate(Resources.Load("Prefabs/SalePopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                kameni.name = "SalePopUp";
                kameni.GetComponent<Animator>().SetTrigger("getu");
            }
        }
        else
        {
            PlayerPrefs.SetInt("ShowSalesInt", laskuri + 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Hides the ads object 1.5 seconds after the score board opens.
    /// </summary>
    private IEnumerator kohtasulkee()
    {
        yield return new WaitForSeconds(1.5f);
        GameObject.Find("Ads").GetComponent<Ads>().Hide();
    }

    /// <summary>
    /// Builds and animates the score board for the logged-in flow, then starts the sale check.
    /// Pikkaa runs only when no new best result was set.
    /// </summary>
    public void GetFacebookData()
    {

        StartCoroutine(kohtasulkee());

        PointsScript.instance.MakeGraphics();
        GameObject sb = GameObject.Find("ScoreBoard");
        sb.GetComponent<ScoreBoardScript>().BuildUpTheScoreBoard();
        sb.GetComponent<MakeEndTexts>().maketexts();
        sb.GetComponent<Animator>().SetTrigger("getu");
        StartCoroutine(tarjouspoppi());
        // Slot 2 of MyInfo holds the saved levelselect as text.
        store.GetComponent<ScoreStore>().MyInfo[2] = PlayerPrefs.GetInt("levelselect").ToString();

        if (VoittoKotiin)
        {
            int maikki = PlayerPrefs.GetInt("levelselect");
        }
        else sb.GetComponent<ScoreBoardScript>().Pikkaa();
    }

    /// <summary>
    /// Score board for the logged-out flow. When the run set a new best, it posts the level number,
    /// MyInfo[0] and the stretch length divided by 100 through HSController.
    /// </summary>
    public void GetEndingData()
    {
        StartCoroutine(kohtasulkee());
        PointsScript.instance.MakeGraphics();
        GameObject sb = GameObject.Find("ScoreBoard");
        sb.GetComponent<ScoreBoardScript>().BuildUpTheScoreBoardNOLOGIN();
        sb.GetComponent<MakeEndTexts>().maketexts();
        sb.GetComponent<Animator>().SetTrigger("getu");
        StartCoroutine(tarjouspoppi());
        store.GetComponent<ScoreStore>().MyInfo[2] = PlayerPrefs.GetInt("levelselect").ToString();

        if (VoittoKotiin)
        {
            int maikki = PlayerPrefs.GetInt("levelselect");
            // long.Parse throws FormatException unless MyInfo[0] is an integer string.
            long maikki2 = long.Parse(store.GetComponent<ScoreStore>().MyInfo[0]);
            GameObject.Find("ScoreBoard").GetComponent<HSController>().Postaa(maikki, maikki2, rollbackpositions.venypituusfloat / 100);
        }
        else sb.GetComponent<ScoreBoardScript>().Pikkaa();
    }

    /// <summary>
    /// Lets the victory coroutine continue. With Ads set to 1 and PointsScript.loppubool true, the
    /// hint banner is shown and the release waits 3 seconds; otherwise it happens at once.
    /// </summary>
    public void AllowContinue()
    {
        if (!PlayerPrefs.HasKey("Rating"))
        {
            PlayerPrefs.SetInt("Rating", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetInt("Ads") == 1 && PointsScript.instance.loppubool)
        {
            StartCoroutine(naytapaskaa());
        }
        else
        {
            canIContinue = true;
        }
    }

    /// <summary>
    /// Shows the HinttiBanneri prefab under Canvas, then releases the victory wait after 3 seconds.
    /// </summary>
    IEnumerator naytapaskaa()
    {
        GameObject pani = Instantiate(Resources.Load("Prefabs/HinttiBanneri", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
        pani.name = "HinttiBanneri";
        yield return new WaitForSeconds(3f);
        canIContinue = true;
    }

    /// <summary>
    /// Win sequence. It saves death and distance results, pops the whole rotation stack at 12
    /// entries per step, raises levelselect for the won scene, shows the score board and waits for
    /// canIContinue. It then turns the page and loads the next scene, or a boss scene after
    /// Treehouse3 or Party3.
    /// </summary>
    public IEnumerator VICTORYrollbackhand()
    {
        PlayerPrefs.SetInt("powerupnumber", 0);                                 // TÄMÄ PUSKEE VIIMEISEN ASIAN MISSÄ OLET(varsinkin jos et päässyt hakemaan esim. vipua)
        PlayerPrefs.Save();
        // In Sewer2 the HurtsArm polygon colliders are switched off for the rewind.
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("HurtsArm").Length; i++)
        {
            GameObject cat = null;
            if (GameObject.FindGameObjectsWithTag("HurtsArm")[i])
            {
                cat = GameObject.FindGameObjectsWithTag("HurtsArm")[i];
            }

            if (cat.GetComponent<PolygonCollider2D>() && nameofscene == "Sewer2")
            {
                cat.GetComponent<PolygonCollider2D>().enabled = false;
            }
        }
        // Keeps the lowest per-scene death count. GetInt returns 0 for a missing key, so this only
        // lowers a value that is already stored.
        if (PlayerPrefs.GetInt("Leveldeaths") < PlayerPrefs.GetInt(nameofscene + "deaths"))
        {
            PlayerPrefs.SetInt(nameofscene + "deaths", PlayerPrefs.GetInt("Leveldeaths"));
            PlayerPrefs.Save();
        }
        // Both login states run the same best-result update.
        if (Login.FB.IsLoggedIn == false)
        {
            GameObject cat = GameObject.FindGameObjectWithTag("PicStorage");
            // Best results are kept in MyInfo at build index minus 11. For example, a scene at
            // build index 20 uses MyInfo[9]. A stored 0 counts as no result yet.
            float storymodevoittotulos = float.Parse(cat.GetComponent<ScoreStore>().MyInfo[(SceneManager.GetActiveScene().buildIndex) - 11]);

            if (storymodevoittotulos == 0 || (rollbackpositions.venypituusfloat / 100) < storymodevoittotulos)
            {
                // A stretch of 1234 is stored as "12.34". The "#.##" format drops a leading zero,
                // so 0.5 is stored as ".5".
                cat.GetComponent<ScoreStore>().MyInfo[(SceneManager.GetActiveScene().buildIndex) - 11] = (rollbackpositions.venypituusfloat / 100).ToString("#.##");
                VoittoKotiin = true;
            }
        }
        else if (Login.FB.IsLoggedIn == true)
        {

            GameObject cat = GameObject.FindGameObjectWithTag("PicStorage");
            float storymodevoittotulos = float.Parse(cat.GetComponent<ScoreStore>().MyInfo[(SceneManager.GetActiveScene().buildIndex) - 11]);

            if (storymodevoittotulos == 0 || (rollbackpositions.venypituusfloat / 100) < storymodevoittotulos)
            {
                cat.GetComponent<ScoreStore>().MyInfo[(SceneManager.GetActiveScene().buildIndex) - 11] = (rollbackpositions.venypituusfloat / 100).ToString("#.##");
                VoittoKotiin = true;
            }
        }
        // The running stretch length is reset so the next level starts from 0.
        PlayerPrefs.SetFloat("Venypituus", 0);
        PlayerPrefs.Save();



        yield return new WaitForSeconds(1.5f);


        // Uses rollingback rather than deathrollingback, which keeps the hit handlers blocked for
        // the rest of the sequence.
        rollbackpositions.rollingback = true;
        rollbackpositions.sounds.PlaySkidSound();
        rollbackpositions.sounds.StretchMusicOn();
        rollbackpositions.HowFastRollBack = 12;
        // Guards the one-time "Clear" or "ERROR" sound near the end of the rewind.
        bool PlayStuff = true;
        while (counter == 0)
        {
            if (rollbackpositions.rotationstack.Count != 0)
            {
                PopStack();
                // In Treehouse3 the end sequence runs inside the rewind loop, on the first pass
                // where the "ComingOfAgeFanfare" audio is not playing. It then loads ChildBoss.
                if (nameofscene == "Treehouse3" && !GameObject.Find("ComingOfAgeFanfare").GetComponent<AudioSource>().isPlaying)
                {
                    if (scenenimi.name == "Treehouse3")
                    {
                        if (PlayerPrefs.GetInt("levelselect") < 18)
                        {
                            PlayerPrefs.SetInt("levelselect", 18);
                            PlayerPrefs.Save();
                        }

                    }
                    GameObject.Find("magpie").GetComponent<Animator>().SetTrigger("Start");
                    GameObject.Find("magpie").GetComponent<AudioSource>().Play();
                    yield return new WaitForSeconds(2f);

                    // The beat bonus is given only when levelselect equals build index minus 13.
                    // levelselect was raised to 18 just above, so that happens at build index 31.
                    if (PlayerPrefs.GetInt("levelselect") == SceneManager.GetActiveScene().buildIndex - 13)
                    {
                        store.GetComponent<FreeToPlay>().BeatBonus();
                    }
                    if (Login.FB.IsLoggedIn)
                    {
                        PointsScript.instance.HideButtons();
                    }
                    else
                    {
                        PointsScript.instance.HideButtons();
                        GetEndingData();
                    }

                    yield return new WaitForSeconds(.5f);

                    canIContinue = false;
                    rollbackpositions.sounds.stretchtheme.Stop();
                    // The loop ends once canIContinue is true, because nameofscene is Treehouse3
                    // in this block.
                    while (!canIContinue | nameofscene == "ChildBoss" || nameofscene == "YoungBoss")
                    {
                        if (canIContinue)
                        {
                            if (nameofscene == "ChildBoss" || nameofscene == "YoungBoss") { nameofscene = "Pff"; }
                        }

                        yield return new WaitForSeconds(0);
                    }
                    // Drops the UI canvas behind the page-turn effect before the PageEnd animation
                    // plays.
                    GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder = -1;
                    SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
                    rollbackpositions.pagepage.GetComponent<SpriteRenderer>().enabled = true;
                    PointsScript.instance.collectibleindicator.gameObject.SetActive(false);
                    Color color = GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color;
                    GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1);
                    Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");
                    if (GameObject.Find("ScreenshotLogo"))
                    {
                        GameObject.Find("ScreenshotLogo").SetActive(false);
                    }
                    yield return new WaitForSeconds(.85f);
                    PlayerPrefs.SetInt("startanimation", 1);
                    PlayerPrefs.Save();
                    PlayerPrefs.SetInt("StrategiaApu", -1);
                    PlayerPrefs.SetInt("GloveApu", -1);
                    PlayerPrefs.Save();
                    if (nameofscene == "Treehouse3")
                    {
                        SceneManager.LoadScene("ChildBoss");
                    }
                    if (nameofscene == "Party3")
                    {
                        SceneManager.LoadScene("YoungBoss");
                    }
                    if (nameofscene == "Eldercare2")
                    {
                        SceneManager.LoadScene("OldBoss");
                    }
                    // SceneManager.LoadScene completes on a later frame, so these lines still run
                    // in the current scene.
                    Destroy(SoundScript.instance.gameObject);
                    rollbackpositions.escape();
                }

                if (PlayStuff)
                {
                    // When 20 or fewer rotations remain, music is muted and "Clear" plays. Party3
                    // plays "ERROR" instead if that object exists, and Treehouse3 plays neither.
                    if (rollbackpositions.rotationstack.Count <= 20 && nameofscene != "Party3" && nameofscene != "Treehouse3")
                    {
                        PlayStuff = false;
                        SoundScript.instance.MusicZeroVolume();
                        GameObject.Find("Clear").GetComponent<AudioSource>().Play();
                    }
                    else if (rollbackpositions.rotationstack.Count <= 20 && nameofscene == "Party3" && GameObject.Find("ERROR"))
                    {
                        PlayStuff = false;
                        SoundScript.instance.MusicOff();
                        GameObject.Find("ERROR").GetComponent<AudioSource>().Play();
                    }


                }
            }
            else
            {
                counter = 1;
            }
            yield return new WaitForSeconds(.017f);
        }
        // After the rewind the stretch theme stops and the carried bottle (tagged Pullo) is
        // destroyed.
        rollbackpositions.sounds.stretchtheme.Stop();
        GameObject pp = GameObject.FindGameObjectWithTag("Pullo");
        Destroy(pp);
        yield return new WaitForSeconds(.5f);

        // Waits until any fanfare has finished before the results step.
        if (GameObject.Find("ComingOfAgeFanfare"))
        {
            while (GameObject.Find("ComingOfAgeFanfare").GetComponent<AudioSource>().isPlaying)
            {
                yield return new WaitForSeconds(0);
            }
        }

        // Each won scene raises levelselect to its own value and never lowers it. For example,
        // winning Baby2 with levelselect at 7 leaves it at 7. Mummola1Part1 and Mummola1Part2 both
        // map to 10.
        if (scenenimi.name == "Baby1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 1)
            {
                PlayerPrefs.SetInt("levelselect", 1);
                PlayerPrefs.Save();
            }

        }
        if (scenenimi.name == "Baby2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 2)
            {
                PlayerPrefs.SetInt("levelselect", 2);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Baby3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 3)
            {
                PlayerPrefs.SetInt("levelselect", 3);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Olohuone1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 4)
            {
                PlayerPrefs.SetInt("levelselect", 4);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Olohuone2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 5)
            {
                PlayerPrefs.SetInt("levelselect", 5);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Olohuone3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 6)
            {
                PlayerPrefs.SetInt("levelselect", 6);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Rattaissa1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 7)
            {
                PlayerPrefs.SetInt("levelselect", 7);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Rattaissa2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 8)
            {
                PlayerPrefs.SetInt("levelselect", 8);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Rattaissa3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 9)
            {
                PlayerPrefs.SetInt("levelselect", 9);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Mummola1Part1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 10)
            {
                PlayerPrefs.SetInt("levelselect", 10);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Mummola1Part2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 10)
            {
                PlayerPrefs.SetInt("levelselect", 10);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "AtticChild")
        {
            if (PlayerPrefs.GetInt("levelselect") < 11)
            {
                PlayerPrefs.SetInt("levelselect", 11);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "MummolaNavetta")
        {
            if (PlayerPrefs.GetInt("levelselect") < 12)
            {
                PlayerPrefs.SetInt("levelselect", 12);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Huvipuisto1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 13)
            {
                PlayerPrefs.SetInt("levelselect", 13);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Huvipuisto2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 14)
            {
                PlayerPrefs.SetInt("levelselect", 14);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Huvipuisto3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 15)
            {
                PlayerPrefs.SetInt("levelselect", 15);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Treehouse1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 16)
            {
                PlayerPrefs.SetInt("levelselect", 16);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Treehouse2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 17)
            {
                PlayerPrefs.SetInt("levelselect", 17);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Treehouse3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 18)
            {
                PlayerPrefs.SetInt("levelselect", 18);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "ChildBoss")
        {
            if (PlayerPrefs.GetInt("levelselect") < 19)
            {
                PlayerPrefs.SetInt("levelselect", 19);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "School1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 20)
            {
                PlayerPrefs.SetInt("levelselect", 20);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "School2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 21)
            {
                PlayerPrefs.SetInt("levelselect", 21);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "School3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 22)
            {
                PlayerPrefs.SetInt("levelselect", 22);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Bicycle1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 23)
            {
                PlayerPrefs.SetInt("levelselect", 23);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Bicycle2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 24)
            {
                PlayerPrefs.SetInt("levelselect", 24);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Bicycle3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 25)
            {
                PlayerPrefs.SetInt("levelselect", 25);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Cinema1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 26)
            {
                PlayerPrefs.SetInt("levelselect", 26);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Cinema2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 27)
            {
                PlayerPrefs.SetInt("levelselect", 27);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Sewer1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 28)
            {
                PlayerPrefs.SetInt("levelselect", 28);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Sewer2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 29)
            {
                PlayerPrefs.SetInt("levelselect", 29);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Party1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 30)
            {
                PlayerPrefs.SetInt("levelselect", 30);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Party2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 31)
            {
                PlayerPrefs.SetInt("levelselect", 31);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Party3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 32)
            {
                PlayerPrefs.SetInt("levelselect", 32);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "YoungBoss")
        {
            if (PlayerPrefs.GetInt("levelselect") < 33)
            {
                PlayerPrefs.SetInt("levelselect", 33);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Work1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 34)
            {
                PlayerPrefs.SetInt("levelselect", 34);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Work2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 35)
            {
                PlayerPrefs.SetInt("levelselect", 35);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Work3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 36)
            {
                PlayerPrefs.SetInt("levelselect", 36);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Holidays1")
        {

            if (PlayerPrefs.GetInt("levelselect") < 37)
            {
                PlayerPrefs.SetInt("levelselect", 37);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Holidays2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 38)
            {
                PlayerPrefs.SetInt("levelselect", 38);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Holidays3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 39)
            {
                PlayerPrefs.SetInt("levelselect", 39);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Dementia1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 40)
            {
                PlayerPrefs.SetInt("levelselect", 40);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Dementia2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 41)
            {
                PlayerPrefs.SetInt("levelselect", 41);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Dementia3")
        {
            if (PlayerPrefs.GetInt("levelselect") < 42)
            {
                PlayerPrefs.SetInt("levelselect", 42);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Eldercare1")
        {
            if (PlayerPrefs.GetInt("levelselect") < 43)
            {
                PlayerPrefs.SetInt("levelselect", 43);
                PlayerPrefs.Save();
            }
        }
        if (scenenimi.name == "Eldercare2")
        {
            if (PlayerPrefs.GetInt("levelselect") < 44)
            {
                PlayerPrefs.SetInt("levelselect", 44);
                PlayerPrefs.Save();
            }
        }
        // Normal levels. levelselect has already been raised above, so the beat-bonus comparison
        // sees the new value.
        if (nameofscene != "Treehouse3" && nameofscene != "Party3")
        {
            if (PlayerPrefs.GetInt("levelselect") == SceneManager.GetActiveScene().buildIndex - 13)
            {
                store.GetComponent<FreeToPlay>().BeatBonus();
            }
            if (Login.FB.IsLoggedIn)
            {
                PointsScript.instance.HideButtons();
            }
            else
            {
                PointsScript.instance.HideButtons();
                GetEndingData();
            }
            yield return new WaitForSeconds(.5f);

            canIContinue = false;
            rollbackpositions.sounds.stretchtheme.Stop();
            // The loop runs while canIContinue is false or nameofscene is ChildBoss or YoungBoss.
            // In a boss scene, the name is swapped to "Pff" or "Aff" once canIContinue is true so
            // the loop can end. The next lines restore the name.
            while (!canIContinue | nameofscene == "ChildBoss" || nameofscene == "YoungBoss")
            {
                if (canIContinue)
                {
                    if (nameofscene == "ChildBoss") { nameofscene = "Pff"; }
                    if (nameofscene == "YoungBoss") { nameofscene = "Aff"; }
                }

                yield return new WaitForSeconds(0);
            }

            if (nameofscene == "Pff") { nameofscene = "ChildBoss"; }
            if (nameofscene == "Aff") { nameofscene = "YoungBoss"; }
        }

        // The canvas is pushed behind the scene for the page turn in every branch below.
        GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder = -1;

        if (nameofscene != "Treehouse3" && nameofscene != "Party3")
        {
            rollbackpositions.sounds.PlayBottleOpenSound();

            // The page-turn sound and animation play only when startanimation is still 0.
            if (PlayerPrefs.GetInt("startanimation") == 0)
            {
                SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
                rollbackpositions.pagepage.GetComponent<SpriteRenderer>().enabled = true;
                PointsScript.instance.collectibleindicator.gameObject.SetActive(false);
                Color color = GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color;
                GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1);
                if (GameObject.Find("ScreenshotLogo"))
                {
                    GameObject.Find("ScreenshotLogo").SetActive(false);
                }
                Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");
                yield return new WaitForSeconds(.85f);
                PlayerPrefs.SetInt("startanimation", 1);
                PlayerPrefs.Save();
            }
            // Lets the page turn finish. The start animation and help flags are then set for the
            // next scene before the ad step and scene load.
            yield return new WaitForSeconds(2.4f);
            rollbackpositions.HowFastRollBack = 1;
            PlayerPrefs.SetInt("startanimation", 1);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("StrategiaApu", -1);
            PlayerPrefs.SetInt("GloveApu", -1);
            PlayerPrefs.Save();
            // BeforeTheEnd runs up to its first yield here and sets loppumainos to true.
            // paastaPalkahasta then clears it after 5 seconds, which caps the ad wait.
            StartCoroutine(BeforeTheEnd());
            StartCoroutine(paastaPalkahasta());

        }
        else if (nameofscene == "Treehouse3")
        {
            // Treehouse3 ending: magpie animation and sound, the score board, a wait for
            // canIContinue, then the page turn and a load of ChildBoss.
            GameObject.Find("magpie").GetComponent<Animator>().SetTrigger("Start");
            GameObject.Find("magpie").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(2f);


            if (PlayerPrefs.GetInt("levelselect") == SceneManager.GetActiveScene().buildIndex - 13)
            {
                store.GetComponent<FreeToPlay>().BeatBonus();
            }
            if (Login.FB.IsLoggedIn)
            {
                PointsScript.instance.HideButtons();
            }
            else
            {
                PointsScript.instance.HideButtons();
                GetEndingData();
            }
            yield return new WaitForSeconds(.5f);

            canIContinue = false;
            rollbackpositions.sounds.stretchtheme.Stop();
            while (!canIContinue | nameofscene == "ChildBoss" || nameofscene == "YoungBoss")
            {
                if (canIContinue)
                {
                    if (nameofscene == "ChildBoss") { nameofscene = "Pff"; }
                    if (nameofscene == "YoungBoss") { nameofscene = "Aff"; }
                }

                yield return new WaitForSeconds(0);
            }

            if (nameofscene == "Pff") { nameofscene = "ChildBoss"; }
            if (nameofscene == "Aff") { nameofscene = "YoungBoss"; }
            GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder = -1;
            SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
            rollbackpositions.pagepage.GetComponent<SpriteRenderer>().enabled = true;
            PointsScript.instance.collectibleindicator.gameObject.SetActive(false);
            Color color = GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color;
            GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1);
            Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");
            yield return new WaitForSeconds(.85f);
            PlayerPrefs.SetInt("startanimation", 1);
            PlayerPrefs.SetInt("StrategiaApu", -1);
            PlayerPrefs.SetInt("GloveApu", -1);
            PlayerPrefs.Save();
            // The sound manager and any "Ambient" object are destroyed in this frame, before the
            // boss scene finishes loading.
            SceneManager.LoadScene("ChildBoss");
            Destroy(SoundScript.instance.gameObject);
            if (GameObject.Find("Ambient"))
            {
                Destroy(GameObject.Find("Ambient"));
            }
            rollbackpositions.escape();
        }
        else if (nameofscene == "Party3")
        {
            // Party3 ending: the same score-board steps, then the "Plumps" sound after the page
            // turn and a load of YoungBoss.
            if (PlayerPrefs.GetInt("levelselect") == SceneManager.GetActiveScene().buildIndex - 13)
            {
                store.GetComponent<FreeToPlay>().BeatBonus();
            }
            if (Login.FB.IsLoggedIn)
            {
                PointsScript.instance.HideButtons();
            }
            else
            {
                PointsScript.instance.HideButtons();
                GetEndingData();
            }
            yield return new WaitForSeconds(.5f);

            canIContinue = false;
            rollbackpositions.sounds.stretchtheme.Stop();
            while (!canIContinue | nameofscene == "ChildBoss" || nameofscene == "YoungBoss")
            {
                if (canIContinue)
                {
                    if (nameofscene == "ChildBoss") { nameofscene = "Pff"; }
                    if (nameofscene == "YoungBoss") { nameofscene = "Aff"; }
                }

                yield return new WaitForSeconds(0);
            }

            if (nameofscene == "Pff") { nameofscene = "ChildBoss"; }
            if (nameofscene == "Aff") { nameofscene = "YoungBoss"; }
            GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder = -1;
            SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
            rollbackpositions.pagepage.GetComponent<SpriteRenderer>().enabled = true;
            PointsScript.instance.collectibleindicator.gameObject.SetActive(false);

            Color color = GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color;
            GameObject.Find("PageTurner").GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1);
            Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");
            PlayerPrefs.SetInt("startanimation", 1);
            PlayerPrefs.Save();
            if (GameObject.Find("ScreenshotLogo"))
            {
                GameObject.Find("ScreenshotLogo").SetActive(false);
            }
            yield return new WaitForSeconds(.85f);
            GameObject.Find("Plumps").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(1f);
            PlayerPrefs.SetInt("startanimation", 1);
            PlayerPrefs.Save();
            PlayerPrefs.SetInt("StrategiaApu", -1);
            PlayerPrefs.SetInt("GloveApu", -1);
            PlayerPrefs.Save();
            SceneManager.LoadScene("YoungBoss");
            Destroy(SoundScript.instance.gameObject);
            rollbackpositions.escape();
        }
    }

    /// <summary>
    /// Ends the end-level ad wait in BeforeTheEnd after 5 seconds.
    /// </summary>
    private IEnumerator paastaPalkahasta()
    {
        yield return new WaitForSeconds(5);
        loppumainos = false;
    }

    /// <summary>
    /// Shows or requests the end-level rewarded ad when Ads is 1, waits while loppumainos is true,
    /// then loads nextscene.
    /// </summary>
    private IEnumerator BeforeTheEnd()
    {
        loppumainos = true;
        // Waiting one frame gives paastaPalkahasta, started right after this coroutine, its chance
        // to begin before the ad logic runs.
        yield return new WaitForEndOfFrame();
        if (PlayerPrefs.GetInt("Ads") == 1)
        {
            PlayerPrefs.SetInt("LevelSwitchAd", 1);
            PlayerPrefs.Save();
            // Shows the rewarded ad if one is loaded; otherwise a new one is requested and the
            // wait below still ends through the 5-second timer.
            if (GameObject.Find("Ads").GetComponent<Ads>().rewardedAd != null)
            {
                GameObject.Find("Ads").GetComponent<Ads>().ShowRewardedEndLevel();
            }
            else
            {
                GameObject.Find("Ads").GetComponent<Ads>().RequestRewarded();
            }

            while (loppumainos)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        // escape runs on RollBackPositions before the next build index is loaded.
        rollbackpositions.escape();
        SceneManager.LoadScene(nextscene);
    }
}
