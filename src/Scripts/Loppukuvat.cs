/*
 * Plays the ending image sequence and then loads the next scene in build order, resetting the
 * saved powerupnumber to 0 on start. A single coroutine fades the images one after another, each
 * fade stepping once per physics update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loppukuvat : MonoBehaviour {

    public SpriteRenderer one;
    public SpriteRenderer two;
    public SpriteRenderer three;
    public SpriteRenderer four;
    public SpriteRenderer five;
    public SpriteRenderer whitespace;

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(lopunalku());
	    PlayerPrefs.SetInt("powerupnumber", 0);
	    PlayerPrefs.Save();
	}
	
    IEnumerator lopunalku()
    {
        yield return new WaitForSeconds(2);

        // From full opacity, 0.004 per step takes 250 physics steps to reach 0.
        while (whitespace.color.a > 0)
        {
            yield return new WaitForFixedUpdate();
            // Each assignment also forces the colour to white.
            whitespace.color = new Color(1,1,1, whitespace.color.a - 0.004f);
        }

        // Images fade twice as fast as the overlay: 125 steps from full opacity.
        while (one.color.a > 0)
        {
            yield return new WaitForFixedUpdate();
            one.color = new Color(1, 1, 1, one.color.a - 0.008f);
        }

        yield return new WaitForSeconds(2);
        while (two.color.a > 0)
        {
            yield return new WaitForFixedUpdate();
            two.color = new Color(1, 1, 1, two.color.a - 0.008f);
        }

        yield return new WaitForSeconds(2);
        while (three.color.a > 0)
        {
            yield return new WaitForFixedUpdate();
            three.color = new Color(1, 1, 1, three.color.a - 0.008f);
        }

        yield return new WaitForSeconds(2);
        while (four.color.a > 0)
        {
            yield return new WaitForFixedUpdate();
            four.color = new Color(1, 1, 1, four.color.a - 0.008f);
        }

        yield return new WaitForSeconds(2);
        // Fades the overlay back in to half opacity, about 500 steps of 0.001 from 0.
        while (whitespace.color.a < 0.5f)
        {
            yield return new WaitForFixedUpdate();
            whitespace.color = new Color(1, 1, 1, whitespace.color.a + 0.001f);
        }

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
