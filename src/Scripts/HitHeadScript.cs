/*
 * Handles objects entering this trigger: thrown or bottle objects are destroyed with hit sounds
 * and, at most once per second, a splash animation, and a ticking bomb is removed faster. Start
 * may also trigger a rat animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HitHeadScript : MonoBehaviour
{
    public GameObject splash;
    /// <summary>
    /// Set while a splash runs and cleared one second later by splasher, so overlapping hits start
    /// only one splash.
    /// </summary>
    bool splatsingleton;
    GameObject rattus;
    // Use this for initialization
    void Start ()
    {
        rattus = GameObject.FindGameObjectWithTag("HeavyBallero");

        // Integer Random.Range excludes 7, so this is a one-in-seven chance.
        if(Random.Range(0, 7) == 1 && rattus)
        {
            rattus.GetComponent<Animator>().SetTrigger("RatRun2");
        }
    }
	
	void OnTriggerEnter2D (Collider2D kolo)
    {
        if (kolo.gameObject.tag == "Ballero" || kolo.gameObject.tag == "Tool" || kolo.gameObject.tag == "Pullo" || kolo.gameObject.tag == "NotYetPullo")
        {
            Destroy(kolo.gameObject, 0.3f);
            // Removes the entering collider at once so it cannot trigger again during the 0.3
            // second delay.
            Destroy(kolo);

            // Both hit sounds play unless the player's rollback speed is 12 or the scene is one of
            // the three named ones.
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().HowFastRollBack != 12 && 
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "School3" &&
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "Party3" &&
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "Holidays2")
            {
                GetComponents<AudioSource>()[0].Play();
                GetComponents<AudioSource>()[1].Play();
            }

            if(splash != null && splatsingleton != true)
            {
                splatsingleton = true;
                StartCoroutine(splasher());
            }

            if(kolo.gameObject.tag == "Pullo" || kolo.gameObject.tag == "NotYetPullo")
            {
                StartCoroutine(PointsScript.instance.SmoothieWaitAndDie()); 
            }
        }

        else if (kolo.gameObject.tag == "TickingBomb")
        {
            Destroy(kolo.gameObject, 0.15f);
            Destroy(kolo.transform.GetChild(0).gameObject);
        }

        if(splash != null && splatsingleton != true)
        {
            splatsingleton = true;
            StartCoroutine(splasher());
        }
    }

    IEnumerator splasher()
    {
        GetComponent<AudioSource>().Play();

        splash.GetComponent<Animator>().SetTrigger("set");
        yield return new WaitForSeconds(1);
        splatsingleton = false;
    }

}
