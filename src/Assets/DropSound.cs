/*
 * Plays a random drop sound when the object lands on certain tagged things. The drophelp flag
 * gates each sound: OnCollisionStay2D clears it on every physics step of contact, and the exit
 * handler and waitbeforeplayagain set it back, after 0.2 s for "Ballero"-tagged objects. Start
 * uses object and scene names to mute drops for 0.25 s, to skip one sound, or to arm the plate's
 * one-time handling. OnCollisionEnter2D does the plate-specific work and then starts
 * waitbeforeplayagain, which decides whether a sound plays.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class DropSound : MonoBehaviour
{

    public bool drophelp;
    /// <summary>
    /// While true this blocks only the Play call; the sound object is still detached from its
    /// parent.
    /// </summary>
    private bool canceldropsound;
    public GameObject[] sounds;
    private bool wtf;
    public bool playOnce;

    public IEnumerator cancelsoundsforasec()
    {
        canceldropsound = true;
        yield return new WaitForSeconds(0.25f);
        canceldropsound = false;
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "Dementia1" || SceneManager.GetActiveScene().name == "Olohuone2" ||
            this.gameObject.name == "Vase" || SceneManager.GetActiveScene().name == "Work3" || SceneManager.GetActiveScene().name == "Eldercare2" ||
            SceneManager.GetActiveScene().name == "Party1")
        {
            StartCoroutine(cancelsoundsforasec());
        }
        if (this.gameObject.name == "Bookierookie")
        {
            // For "Bookierookie", wtf makes the first qualifying drop silent and clears itself, so
            // later drops play sounds.
            wtf = true;
        }
        else { wtf = false; }

        if (this.gameObject.name == "Plate")
        {
            // playOnce limits the plate's scoring branch in OnCollisionEnter2D to its first
            // qualifying hit.
            playOnce = true;
        }


    }
    void OnCollisionStay2D(Collision2D coll)
    {


        drophelp = false;
        // A plate loses its outline when it touches anything that is not Scenery or another Plate.
        // Contact with "Ballero" counts only in the "Dementia1" scene.
        if (this.gameObject.name == "Plate" && coll.gameObject.tag != "Scenery" && coll.gameObject.name != "Plate")
        {
            if (coll.gameObject.tag != "Ballero")
            {
                if (this.GetComponent<Outline>())
                {
                    this.GetComponent<Outline>().enabled = false;
                }
            }
            else if (coll.gameObject.tag == "Ballero")
            {
                if (SceneManager.GetActiveScene().name == "Dementia1")
                {
                    if (this.GetComponent<Outline>())
                    {
                        this.GetComponent<Outline>().enabled = false;
                    }
                }
            }
        }
    }
    void OnCollisionExit2D(Collision2D coll)
    {
        StartCoroutine(giveshorttimeofnosound(coll));
        if (this.gameObject.name == "TuhoutuuHelposti")
        {
            // Every exit sets SplatOnFall.NumberOfDrops back to 1 for this object name.
            this.gameObject.GetComponent<SplatOnFall>().NumberOfDrops = 1;
        }
    }
    IEnumerator giveshorttimeofnosound(Collision2D x)
    {

        // Objects tagged "Ballero" wait 0.2 s before drophelp turns back on.
        if (this.gameObject.tag == "Ballero")
        {
            yield return new WaitForSeconds(0.2f);
        }
        drophelp = true;

    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (this.gameObject.name == "Plate" && coll.gameObject.tag != "Scenery" && coll.gameObject.name != "Plate" && coll.gameObject.tag != "Ballero")
        {
            if (this.GetComponent<Outline>())
            {
                this.GetComponent<Outline>().enabled = false;
            }
            if (playOnce)
            {
                if (this.gameObject.GetComponent<OrderNumberSkripti>())
                {
                    
                }
                // If this plate is PointsScript's nextKerattava, LaskeUudet is called. Otherwise
                // OrderNumberSkripti.Lopeta is called, if that component is present. In both cases
                // playOnce is cleared afterwards.
                if (PointsScript.instance.nextKerattava == this.gameObject)
                {
                    PointsScript.instance.LaskeUudet();
                }
                else if (this.gameObject.GetComponent<OrderNumberSkripti>())
                {
					this.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
                    
                }
                playOnce = false;
            }
        }
        if (this.gameObject.name == "Plate" && coll.gameObject.tag == "Ballero")
        {
            // A plate hitting "Ballero" gets a downward impulse of 10, whatever the playOnce
            // state.
            this.GetComponent<Rigidbody2D>().AddForce(Vector2.down * 10f, ForceMode2D.Impulse);
            print("FORCEE!");
        }
        // Started for every collision. Its checks run at once, before its first yield.
        StartCoroutine(waitbeforeplayagain(coll));
    }

    IEnumerator waitbeforeplayagain(Collision2D coll)
    {

        // Contact with the Player never makes a sound.
        if (coll.gameObject.tag != "Player")
        {
            if (drophelp)
            {
                if (coll.gameObject.tag == "Scenery" || coll.gameObject.tag == "Untagged" || coll.gameObject.tag == "Ballero"
                    || coll.gameObject.tag == "Tool" || coll.gameObject.tag == "DangerZone" || coll.gameObject.tag == "HurtsArm")
                {

                    if (sounds != null && sounds.Length > 0 && !wtf)
                    {
                        // The integer Random.Range gives 0 to Length - 1. A null slot or a clip
                        // that is already playing skips the sound; no other slot is tried.
                        int randomSound = Random.Range(0, sounds.Length);
                        if (sounds[randomSound] != null)
                        {
                            if (!sounds[randomSound].GetComponent<AudioSource>().isPlaying)
                            {
                                if (this.gameObject.name != "rope_and_box_only_box")
                                {
                                    // Detaching keeps the sound object from following this object.
                                    // "rope_and_box_only_box" keeps its sound attached.
                                    sounds[randomSound].transform.SetParent(null);
                                }
                                if (!canceldropsound)
                                {
                                    sounds[randomSound].GetComponent<AudioSource>().Play();
                                }
                            }
                        }
                    }
                    else if (this.gameObject.name == "Bookierookie")
                    {

                        wtf = false;
                    }
                }
            }
        }
        if (this.gameObject.tag == "Ballero")
        {
            yield return new WaitForSeconds(0.2f);
        }
        // Each enter turns drophelp back on. Continued contact lets OnCollisionStay2D clear it
        // again.
        drophelp = true;

    }
}
