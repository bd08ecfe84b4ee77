/*
 * Lowers a platform while nut or bolt objects sit in this trigger, raises it back when they leave,
 * and lifts a second object in one-time steps as nuts arrive. Each piece has a step counter and a
 * direction sign. A per-frame coroutine walks the counter between 0 and until. The enter and exit
 * handlers flip the sign or restart that coroutine, and two flags let each lifting coroutine run
 * only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutomaattiSeinannostaja : MonoBehaviour
{

    /// <summary>
    /// Cleared by nostatota1 and nostatota2, so each lift runs only once for this component.
    /// </summary>
    private bool nostatot1 = true;
    private bool nostatot2 = true;

    public GameObject gear1;
    public GameObject gear2;
    public GameObject gear3;
    public GameObject nut1;
    public GameObject nut2;
    public GameObject bolt;
    public GameObject hissitama;
    public GameObject hissituo;

    private bool boltlaskee;
    private bool nut1laskee;
    private bool nut2laskee;

    /// <summary>
    /// Step limit for the lowering coroutines: a counter going from 1 to 20 takes 19 frames, so a
    /// nut lowers the platform 19 × 0.05 = 0.95 units and the bolt 19 × 0.006 = 0.114.
    /// </summary>
    private int until = 20;

    /// <summary>
    /// dothis* counts steps taken (0 = at rest at the top, until = fully down); suunta* is +1 while
    /// the piece is inside and -1 after it leaves.
    /// </summary>
    private int dothisN1 = 0;
    private int suuntaN1 = 1;
    private int dothisN2 = 0;
    private int suuntaN2 = 1;
    private int dothisB = 0;
    private int suuntaB = 1;

    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject == nut1 && !nut1laskee) {
            nut1.transform.SetParent(hissitama.transform);
            nut1laskee = true;
            suuntaN1 = 1;
            // A counter above 0 means a coroutine is already running, and setting the direction
            // alone turns it around, so a new one is only started from rest.
            if (dothisN1 == 0) {
                dothisN1++;
                StartCoroutine(lasketataN1());
            }
        } else if (collision.gameObject == nut2 && !nut2laskee){
            nut2.transform.SetParent(hissitama.transform);
            nut2laskee = true;
            suuntaN2 = 1;
            if (dothisN2 == 0) {
                dothisN2++;
                StartCoroutine(lasketataN2());
            }
        } else if (collision.gameObject == bolt && !boltlaskee) {
            bolt.transform.SetParent(hissitama.transform);
            boltlaskee = true;
            suuntaB = 1;
            if (dothisB == 0) {
                dothisB++;
                StartCoroutine(lasketataB());
            }
        }

        // Any non-bolt contact while a nut is down starts the first lift; nostatot1 is cleared
        // before the coroutine's first yield, so it cannot start twice.
        if (nut1laskee || nut2laskee) {
            if (nostatot1 && collision.gameObject != bolt) {
                StartCoroutine(nostatota1());
            }
        }

        // Both nuts down starts the second lift, adding another 45 × 0.095 = 4.275 units on top of
        // the first.
        if (nut1laskee && nut2laskee && nostatot2 && collision.gameObject != bolt) {
            StartCoroutine(nostatota2());
        }
    }

    IEnumerator nostatota1() {
        hissituo.GetComponent<AudioSource>().Play();
        nostatot1 = false;
        gear1.GetComponent<Animator>().SetTrigger("SPINME");
        gear2.GetComponent<Animator>().SetTrigger("SPINME");
        gear3.GetComponent<Animator>().SetTrigger("SPINME");
        yield return new WaitForEndOfFrame();
        // 45 frames of 0.095 raise hissituo by 4.275 units; nothing here lowers it again.
        for (int i = 0; i < 45; i++) {
            hissituo.transform.Translate(Vector3.up * 0.095f);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator nostatota2()
    {
        hissituo.GetComponent<AudioSource>().Play();
        gear1.GetComponent<Animator>().SetTrigger("SPINME");
        gear2.GetComponent<Animator>().SetTrigger("SPINME");
        gear3.GetComponent<Animator>().SetTrigger("SPINME");
        nostatot2 = false;
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < 45; i++)
        {
            hissituo.transform.Translate(Vector3.up * 0.095f);
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator lasketataN1() {
        // Stops when the counter reaches until (fully lowered) or 0 (back at the top), whichever
        // the direction sign leads to.
        while (dothisN1 < until && dothisN1 > 0) {
            yield return new WaitForEndOfFrame();
            hissitama.transform.Translate(Vector3.down * (0.05f*suuntaN1));
            dothisN1 = dothisN1 + suuntaN1;
        }
    }

    IEnumerator lasketataN2() {
        while (dothisN2 < until && dothisN2 > 0) {
            yield return new WaitForEndOfFrame();
            hissitama.transform.Translate(Vector3.down * (0.05f * suuntaN2));
            dothisN2 = dothisN2 + suuntaN2;
        }
    }

    IEnumerator lasketataB() {
        while (dothisB < until && dothisB > 0) {
            yield return new WaitForEndOfFrame();
            hissitama.transform.Translate(Vector3.down * (0.006f * suuntaB));
            dothisB = dothisB + suuntaB;
        }
    }

    public void OnTriggerExit2D(Collider2D collision) {
        if (collision.gameObject == nut1 && nut1laskee) {
            suuntaN1 = -1;
            nut1laskee = false;
            // A counter equal to until means the coroutine has ended; stepping back to 19 puts it
            // inside the loop range, so the restarted coroutine walks it up to 0, raising 0.95
            // units. Mid-travel, the running loop just reverses.
            if (dothisN1 == until) {
                dothisN1 = dothisN1 - 1;
                StartCoroutine(lasketataN1());
            }
        }
        else if (collision.gameObject == nut2 && nut2laskee)
        {
            suuntaN2 = -1;
            nut2laskee = false;
            if (dothisN2 == until)
            {
                dothisN2 = dothisN2 - 1;
                StartCoroutine(lasketataN2());
            }
        }
        else if (collision.gameObject == bolt && boltlaskee)
        {
            suuntaB = -1;
            boltlaskee = false;
            if (dothisB == until)
            {
                dothisB = dothisB - 1;
                StartCoroutine(lasketataB());
            }
        }
    }

}
