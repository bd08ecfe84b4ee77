/*
 * Handles a pickup touched by the player's hand collider. A normal pickup hides itself, adds a
 * point and records the length of the player's rotation stack. checkforabit then watches for one
 * second: if the player rewinds near that point, the pickup reappears and the point is removed;
 * otherwise the object is destroyed. An object named RacingGlow instead powers up the player and
 * is re-shown at random times.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CollectScript : MonoBehaviour
{

    public GameObject raceGlowCan;

    public AudioSource regrowsound;


    public GameObject playeri;
    /// <summary>
    /// Guard set on collection, since OnTriggerStay2D repeats while the hand stays overlapping.
    /// </summary>
    bool kerattyjo;

    /// <summary>
    /// Rotation stack length at collection; a rewind back to within 10 entries below it restores
    /// the pickup.
    /// </summary>
    public int collectedpoint;
    public bool collectedForNumbers;

    // Use this for initialization
    void Start()
    {
        if (gameObject.name == "RacingGlow")
        {
            StartCoroutine(AppearAtRandomTimes());
        }

    }

    private void OnTriggerStay2D(Collider2D other)
    {

        playeri = GameObject.FindGameObjectWithTag("Player");
        if (other.gameObject.tag == "ObjectHand")
        {
            if (!kerattyjo)
            {
                collectedForNumbers = true;
                gameObject.GetComponent<AudioSource>().Play();
                if (gameObject.name != "RacingGlow")
                {
                    GetComponent<EdgeCollider2D>().enabled = false;
                    GetComponent<SpriteRenderer>().enabled = false;


                    GetComponentInChildren<GlowSpinner>().KillGlow();
                    PointsScript.instance.addPoints();

                    kerattyjo = true;
                    collectedpoint = playeri.GetComponent<RollBackPositions>().rotationstack.Count;

                    StartCoroutine(checkforabit());
                }
                if (gameObject.name == "RacingGlow")
                {

                    // RacingGlow acts only when the player is not rolling back after a death; its
                    // disabled collider keeps it out of play until AppearAtRandomTimes re-shows
                    // it.
                    if (!other.GetComponentInParent<RollBackPositions>().deathrollingback)
                    {
                        other.GetComponentInParent<HandCollide>().animaattori.SetTrigger("PushBall");
                        other.GetComponentInParent<MovementScript>().PowerUp();

                        gameObject.GetComponent<SpriteRenderer>().enabled = false;
                        raceGlowCan.SetActive(false);

                        gameObject.GetComponent<CircleCollider2D>().enabled = false;
                    }
                }
            }
        }


    }




    IEnumerator checkforabit()
    {


        float timecounter = 0;

        while (timecounter < 1f)
        {

            yield return new WaitForSeconds(0.005f);
            // Time.deltaTime is added after each wait, so the window is about one second of game
            // time however many passes it takes.
            timecounter += Time.deltaTime;


            //if player roll backwards hits first rotation when object is collected
            if (playeri.GetComponent<RollBackPositions>().rotationstack.Count <= collectedpoint)
            {
                // For example, a collectedpoint of 50 matches stack counts 41 to 50. A restore
                // also needs a death rollback or a grabbed object with OpenSomethingScript.
                if (playeri.GetComponent<RollBackPositions>().rotationstack.Count > (collectedpoint - 10))
                {
                    if (playeri.GetComponent<RollBackPositions>().deathrollingback || (playeri.GetComponent<HandCollide>().GrabThisObject != null && playeri.GetComponent<HandCollide>().GrabThisObject.GetComponent<OpenSomethingScript>()))
                    {

                        // HowFastRollBack must lie strictly between 1 and 10, or equal 14.
                        if (playeri.GetComponent<RollBackPositions>().HowFastRollBack < 10 && playeri.GetComponent<RollBackPositions>().HowFastRollBack > 1 || playeri.GetComponent<RollBackPositions>().HowFastRollBack == 14)
                        {


                            // A zero timer marks the regrow case for the check after the loop.
                            timecounter = 0;
                            break;
                        }

                    }

                }

            }
        }


        // One second with no matching rewind makes the collection permanent.
        if (timecounter >= 1f)
        {
            Destroy(this.gameObject);

        }
        else
        {
            //regrow object
            if (timecounter == 0f)
            {

                print("takajeejee");
                GetComponent<EdgeCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().enabled = true;
                PointsScript.instance.removePoints();
                GetComponentInChildren<GlowSpinner>().RecreateGlow();
                regrowsound.Play();

                // Collection stays blocked for 0.2 s after regrowing.
                yield return new WaitForSeconds(0.2f);
                kerattyjo = false;
            }
        }

    }


    IEnumerator AppearAtRandomTimes()
    {
        while (true)
        {
            // Random.Range with int arguments excludes the maximum, so waits are 2 to 9 whole
            // seconds; an already visible glow is left alone.
            yield return new WaitForSeconds(Random.Range(2, 10));

            if (!gameObject.GetComponent<SpriteRenderer>().enabled)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = true;
                raceGlowCan.SetActive(true);
                gameObject.GetComponent<CircleCollider2D>().enabled = true;
                kerattyjo = false;
            }
        }
    }
}
