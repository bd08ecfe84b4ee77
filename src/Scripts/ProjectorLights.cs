/*
 * Alternates two lights for as long as the coroutine lives, showing each for a random 0.04–0.06 s
 * so that only one is on at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectorLights : MonoBehaviour {

    public GameObject light1;
    public GameObject light2;
	// Use this for initialization
	void Start ()
    {
        StartCoroutine(flickEm());
	}

    IEnumerator flickEm()
    {
        // Runs until this object is deactivated or destroyed, either of which stops the coroutine.
        while (true)
        {
            light1.SetActive(false);
            light2.SetActive(true);
            yield return new WaitForSeconds(Random.Range(0.04f, 0.06f));
            light2.SetActive(false);
            light1.SetActive(true);
            yield return new WaitForSeconds(Random.Range(0.04f, 0.06f));
        }
    }
}
