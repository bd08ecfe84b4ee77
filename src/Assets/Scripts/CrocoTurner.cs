/*
 * When tinaTurneri is called, this script adjusts the object tagged HeavyBallero. Depending on
 * this object's name, it sets the HarakanLiikuttaja speed, plays this object's sound, fires a JUMP
 * trigger on krokotiilikrokotiili, or turns the ballero around z by howmuch degrees over several
 * physics steps. The ballero is looked up by tag on every use, so it must exist whenever the
 * method or coroutine touches it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CrocoTurner : MonoBehaviour
{

    /// <summary>
    /// Total z rotation in degrees for one turnmeon run. Each of its ten steps adds a tenth, so 30
    /// gives 3 degrees per step.
    /// </summary>
    public float howmuch;
    public GameObject krokotiilikrokotiili;

    public void tinaTurneri() {
        if (gameObject.name == "1 (22)") {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.136f;
            gameObject.GetComponent<AudioSource>().Play();
        }
        if (gameObject.name == "1 (24)") {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.2f;
            krokotiilikrokotiili.GetComponent<Animator>().SetTrigger("JUMP");
            gameObject.GetComponent<AudioSource>().Play();
        }
        // Only the 1 (28) name skips the rotation. This is a separate if, so the 1 (22) and 1 (24)
        // names also reach the else and rotate after their own changes.
        if (gameObject.name == "1 (28)") {
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0.22f;
        } else {
            StartCoroutine(turnmeon());
        }
    }

    /// <summary>
    /// Applies ten equal rotations with a fixed-update wait between each, so the turn is spread
    /// over nine physics steps instead of happening at once.
    /// </summary>
    IEnumerator turnmeon() {
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate() ;
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
        yield return new WaitForFixedUpdate();
        GameObject.FindGameObjectWithTag("HeavyBallero").transform.Rotate(0, 0, howmuch / 10);
    }

}
