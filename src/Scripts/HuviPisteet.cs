/*
 * Awards points when an object named "WaterBalloon" or "water2" enters this trigger: 5 for
 * "Pistelaskuri5", 3 for "Pistelaskuri3" and 10 for "Pistelaskuri10". Each hit ignores further
 * hits for 1.5 s. The "Pistelaskuri5" instance also starts PointsScript's SmoothieWaitAndDie once
 * no "SpiderZone" objects remain while the score is under 20.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HuviPisteet : MonoBehaviour {

    public bool givePointsJuuJuu;
    bool cangetpoints = true;
    /// <summary>
    /// Latches false either once the coroutine starts or once the score reaches 20, so
    /// SmoothieWaitAndDie starts at most once per instance.
    /// </summary>
    bool candie = true;
    private void FixedUpdate()
    {
        // Reaching 20 points at any moment rules out the coroutine for good, even if the score
        // later drops.
        if (PointsScript.instance.tellPoints() >= 20)
        {
            candie = false;
        }

        if (GameObject.FindGameObjectsWithTag("SpiderZone").Length == 0 && PointsScript.instance.tellPoints() < 20 && candie == true &&
             gameObject.name == "Pistelaskuri5")
        {
            print("STARTSMOOTHIESHIWTF");
            candie = false;
            StartCoroutine(PointsScript.instance.SmoothieWaitAndDie()); 
        }
    }

    void OnTriggerEnter2D (Collider2D coll)
    {
        if (coll.gameObject.name == "WaterBalloon" || coll.gameObject.name == "water2")
        {
            if (cangetpoints == true)
            {
                // Cleared before scoring so that overlapping balloons during the cooldown are
                // ignored; only pointchecker sets it back. Objects with other names start no
                // coroutine, so they stop reacting after the first balloon.
                cangetpoints = false;

                if (gameObject.name == "Pistelaskuri5")
                {
                    // Dismisses the helper number shown by OrderNumberSkripti if one exists; the
                    // 10-point zone does not do this.
                    if (GameObject.FindGameObjectWithTag("Apunumero"))
                    {
                        GameObject.FindGameObjectWithTag("Apunumero").GetComponent<OrderNumberSkripti>().Lopeta();
                    }
                    GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    StartCoroutine(pointchecker());
                }
                else if (gameObject.name == "Pistelaskuri3")
                {
                    GetComponent<AudioSource>().Play();
                    if(GameObject.FindGameObjectWithTag("Apunumero"))
                    {
                        GameObject.FindGameObjectWithTag("Apunumero").GetComponent<OrderNumberSkripti>().Lopeta();
                    }
                    
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    StartCoroutine(pointchecker());
                }
                else if (gameObject.name == "Pistelaskuri10")
                {
                    // Set only here and never cleared in this class.
                    givePointsJuuJuu = true;
                    GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    PointsScript.instance.addPoints();
                    StartCoroutine(pointchecker());
                }
            }
        }
    }

    /// <summary>
    /// The two waits add up to a 1.5 s cooldown before the next balloon can score.
    /// </summary>
    IEnumerator pointchecker()
    {
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(1);
        cangetpoints = true;
    }

}
