/*
 * Cycles visibility around four sprite renderers in a ring, s1 to s2 to s3 to s4 and back to s1,
 * one step every speed seconds. With eisaa set, each step cross-fades the outgoing and incoming
 * sprite in alpha stages spaced speed/10 apart. Without eisaa the step is an instant switch, and a
 * second coroutine makes all four pulse in alpha between 0.8 and about 0.3.
 */
using UnityEngine;
using System.Collections;

public class Discolightboogie : MonoBehaviour
{


    public SpriteRenderer s1;
    public SpriteRenderer s2;
    public SpriteRenderer s3;
    public SpriteRenderer s4;
    public float speed = 0.475f;
    public bool eisaa;

    void Start()
    {
        StartCoroutine(enondisko());
        if (!eisaa)
        {
            StartCoroutine(muutakirkkautta());
        }
    }
    IEnumerator enondisko()
    {
        while (true)
        {
            StartCoroutine(SWITCH(s1, s2));
            yield return new WaitForSeconds(speed);
            StartCoroutine(SWITCH(s2, s3));
            yield return new WaitForSeconds(speed);
            StartCoroutine(SWITCH(s3, s4));
            yield return new WaitForSeconds(speed);
            StartCoroutine(SWITCH(s4, s1));
            yield return new WaitForSeconds(speed);
        }
    }
    /// <summary>
    /// The cross-fade spans five waits of speed/10, half of speed, so it ends before the next step
    /// starts; with speed 0.475 it lasts about 0.24 s.
    /// </summary>
    IEnumerator SWITCH(SpriteRenderer S1, SpriteRenderer S2)
    {
        if (eisaa)
        {

            S1.color = new Color(1, 1, 1, 0.8f);
            yield return new WaitForSeconds(speed / 10);
            S1.color = new Color(1, 1, 1, 0.6f);
            yield return new WaitForSeconds(speed / 10);
            S1.color = new Color(1, 1, 1, 0.4f);
            S2.GetComponent<Renderer>().enabled = true;
            S2.color = new Color(1, 1, 1, 0.4f);
            yield return new WaitForSeconds(speed / 10);
            S2.color = new Color(1, 1, 1, 0.6f);
            S1.color = new Color(1, 1, 1, 0.2f);
            yield return new WaitForSeconds(speed / 10);
            S1.GetComponent<Renderer>().enabled = false;
            S2.color = new Color(1, 1, 1, 0.8f);
            yield return new WaitForSeconds(speed / 10);
            S2.color = new Color(1, 1, 1, 1);
        }
        else
        {
            S1.GetComponent<Renderer>().enabled = false;
            S2.GetComponent<Renderer>().enabled = true;
        }
    }
    /// <summary>
    /// Runs only when eisaa is false, where SWITCH sets no alpha, so this loop alone controls
    /// brightness.
    /// </summary>
    IEnumerator muutakirkkautta()
    {
        float kirka = 0.8f;
        float kirkamuutos = 0.05f;
        while (true)
        {
            yield return new WaitForSeconds(speed / 10);
            s1.color = new Color(1, 1, 1, kirka);
            s2.color = new Color(1, 1, 1, kirka);
            s3.color = new Color(1, 1, 1, kirka);
            s4.color = new Color(1, 1, 1, kirka);
            kirka -= kirkamuutos;
            // Alpha moves by 0.05 every speed/10 seconds and reverses once it reaches 0.3 or
            // below, or 0.8 or above, sweeping from 0.8 to about 0.3 and back.
            if (kirka <= 0.3f || kirka >= 0.8f)
            {
                kirkamuutos = -kirkamuutos;
            }

        }

    }



}
