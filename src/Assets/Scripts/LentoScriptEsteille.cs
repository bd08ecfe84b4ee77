/*
 * Waits until the object tagged HeavyBallero comes within harakkacheckdist. It then plays this
 * object's AudioSource once and, for objects named Balloon or Raksa, starts a coroutine that moves
 * the object in small steps and then destroys it. GloveHelpOn slows the movement without changing
 * the total distance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LentoScriptEsteille : MonoBehaviour
{
    int laskuri;
    GameObject harakka;

    public float harakkacheckdist = 7;

    bool off = true;
    float speedMultiplier = 1f;

    void Start()
    {
        harakka = GameObject.FindGameObjectWithTag("HeavyBallero");

       if (PointsScript.instance.GloveHelpOn)
       {
            // 1 / 1.5 is about 0.667. Each loop divides its step limit by this value and
            // multiplies its step size by it.
            speedMultiplier = (speedMultiplier / 1.5f);

       }
       else
       {
            speedMultiplier = 1f; 
       }
     
        
    }

    void Update()
    {
        float dist = Vector2.Distance(harakka.transform.position, gameObject.transform.position);

        if (dist < harakkacheckdist && off)
        {
            if (gameObject.GetComponent<AudioSource>() && off)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            // Clearing off makes this block run only once per object.
            off = false;


            if (gameObject.name == "Balloon")
            {
                StartCoroutine(FlyUp());
            }

            if (gameObject.name == "Raksa")
            {
                StartCoroutine(FlyForward());
            }
        }
    }

    IEnumerator FlyUp()
    {
        // With multiplier 1 this is 20000 steps of 0.001, rising 20 units over at least 500 s. At
        // 0.667 it is 30000 smaller steps covering the same 20 units.
        while (laskuri < 20000 / speedMultiplier)
        {
           
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.001f * speedMultiplier, 5f);
            yield return new WaitForSeconds(.025f);
            laskuri++;
        }

        Destroy(this.gameObject);

    }

    IEnumerator FlyForward()
    {
        while (laskuri < 5000 / speedMultiplier)
        {
            // Moves 0.004 × 5000 = 20 units left, with z fixed at 5.
            transform.position = new Vector3(transform.position.x - 0.004f * speedMultiplier, transform.position.y, 5f);
            yield return new WaitForSeconds(.025f);
            laskuri++;
        }

        Destroy(this.gameObject);

    }
}
