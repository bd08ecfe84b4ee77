/*
 * Runs a lift while a chosen collider stays inside this trigger. UpAndDown steps nosturi upward,
 * moves parent downward and runs both ropes down; DownAndUp replays the same steps in reverse.
 * Both coroutines share the counter dothis, so a move that interrupts the other continues from the
 * current step. The coroutines are started by name so that StopCoroutine can stop them by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KytkinNappiJutskaPutska : MonoBehaviour
{
    public GameObject nosturi;

    public GameObject nosturiChild;

    public Collider2D aktivaattori;

    public Collider2D thisone;

    public Transform parent;

    /// <summary>
    /// Counts completed upward steps. It moves by one per step, between 0 and until.
    /// </summary>
    private int dothis;

    public GameObject rope1, rope2, shorterRopeWhenNeeded;

    /// <summary>
    /// Per-step amounts: howmuch for the ropes, laatikonnosto for nosturi and vinssinnosto for
    /// parent. howfast and howfastdown are the waits before each up or down step.
    /// </summary>
    public float howmuch = .125f;
    public int until = 10;
    public float howfast = .06f;
    public float howfastdown = .05f;
    public float laatikonnosto = .15f;
    public float vinssinnosto = .0175f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll == aktivaattori)
        {
            // Stopping first keeps a second UpAndDown from running alongside one already in
            // progress.
            StopCoroutine("UpAndDown");
            StartCoroutine("UpAndDown");
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll == aktivaattori)
        {
            // Every coroutine here is stopped, including a running UpAndDown, before the lift
            // starts lowering.
            StopAllCoroutines();
            StartCoroutine("DownAndUp");
        }
    }

    IEnumerator UpAndDown()
    {
        StopCoroutine("DownAndUp");
        gameObject.GetComponent<AudioSource>().Play();

        // With the defaults this is 10 steps of 0.06 s, about 0.6 s. nosturi rises 1.5 units,
        // parent drops 0.175, and each rope moves 1.25 along its own local down axis.
        while (dothis < until)
        {

            yield return new WaitForSeconds(howfast);
            nosturi.transform.position = new Vector3(nosturi.transform.position.x, nosturi.transform.position.y + laatikonnosto, nosturi.transform.position.z);

            parent.position = new Vector3(parent.position.x, parent.position.y - vinssinnosto, parent.position.z);

            rope1.transform.Translate(Vector3.up * -howmuch);
            rope2.transform.Translate(Vector3.up * -howmuch);
            dothis++;

            // At step until - 2 (8 with the defaults) the shorter rope is hidden. DownAndUp shows
            // it again when the count falls back to that value.
            if (dothis == until - 2)
            {
                if (shorterRopeWhenNeeded != null)
                {
                    shorterRopeWhenNeeded.GetComponent<SpriteRenderer>().enabled = false;
                }
            }

        }

        // If the activator is still touching at the top, the lift goes straight back down.
        // Otherwise nosturi and its child are made fully transparent and nosturi's first three box
        // colliders are switched off, so nosturi must have at least three BoxCollider2D
        // components.
        if (thisone.IsTouching(aktivaattori))
        {
            StartCoroutine("DownAndUp");
        }
        else
        {

            nosturi.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);

            nosturi.GetComponents<BoxCollider2D>()[0].enabled = false;
            nosturi.GetComponents<BoxCollider2D>()[1].enabled = false;
            nosturi.GetComponents<BoxCollider2D>()[2].enabled = false;
            nosturiChild.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
        }

    }


    IEnumerator DownAndUp()
    {

        parent.gameObject.GetComponent<AudioSource>().Play();

        while (dothis > 0)
        {
            yield return new WaitForSeconds(howfastdown);
            nosturi.transform.position = new Vector3(nosturi.transform.position.x, nosturi.transform.position.y - laatikonnosto, nosturi.transform.position.z);
            parent.position = new Vector3(parent.position.x, parent.position.y + vinssinnosto, parent.position.z);
            rope1.transform.Translate(Vector3.up * howmuch);
            rope2.transform.Translate(Vector3.up * howmuch);
            dothis--;
            if (dothis == until - 2)
            {
                if (shorterRopeWhenNeeded != null)
                {
                    shorterRopeWhenNeeded.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
        }

        // Once the descent finishes, the winch sound on parent stops and nosturi's own sound
        // plays.
        if (parent.gameObject.GetComponent<AudioSource>().isPlaying)
        {
            parent.gameObject.GetComponent<AudioSource>().Stop();
        }
        nosturi.GetComponent<AudioSource>().Play();

        nosturi.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        // Each collider takes this component's own enabled flag.
        nosturi.GetComponents<BoxCollider2D>()[0].enabled = enabled;
        nosturi.GetComponents<BoxCollider2D>()[1].enabled = enabled;
        nosturi.GetComponents<BoxCollider2D>()[2].enabled = enabled;
        nosturiChild.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
    }
}
