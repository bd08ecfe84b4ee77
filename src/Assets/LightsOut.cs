/*
 * Makes a sprite flicker like a failing light at random intervals. Start launches one endless
 * coroutine that, in each cycle, hides and shows this object's SpriteRenderer, plays iani once,
 * and swings valot's Y rotation through several fixed angles. X and Z rotation are kept as they
 * are.
 */
using UnityEngine;
using System.Collections;

public class LightsOut : MonoBehaviour {
	public GameObject valot;
	public AudioSource iani;
	// Use this for initialization
	void Start () {
		StartCoroutine (lightsyst ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Each cycle waits 4–11 s, then runs about six quick steps. It ends with the sprite visible at
	/// alpha 0.5 and valot at Y 0 until the next cycle.
	/// </summary>
	IEnumerator lightsyst(){
		while(true){
			yield return new WaitForSeconds (Random.Range (4f, 11f));
			GetComponent<SpriteRenderer>().enabled = false;
			iani.Play ();
			valot.transform.eulerAngles = new Vector3 (valot.transform.eulerAngles.x, -40, valot.transform.eulerAngles.z);
			yield return new WaitForSeconds (0.05f);
			valot.transform.eulerAngles = new Vector3 (valot.transform.eulerAngles.x, -15, valot.transform.eulerAngles.z);
			GetComponent<SpriteRenderer>().enabled = true;
			// The first flash shows the sprite faded to alpha 0.3. The end of the cycle raises it
			// to 0.5.
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.3f);
			yield return new WaitForSeconds (Random.Range (0.05f, 0.2f));
			valot.transform.eulerAngles = new Vector3 (valot.transform.eulerAngles.x, -52, valot.transform.eulerAngles.z);
			GetComponent<SpriteRenderer>().enabled = false;
			// This longer 0.5–5 s dark gap separates the two bursts of flicker within one cycle.
			yield return new WaitForSeconds (Random.Range (0.5f, 5f));
			GetComponent<SpriteRenderer>().enabled = true;
			valot.transform.eulerAngles = new Vector3 (valot.transform.eulerAngles.x, -15, valot.transform.eulerAngles.z);
			yield return new WaitForSeconds (0.05f);
			valot.transform.eulerAngles = new Vector3 (valot.transform.eulerAngles.x, -35, valot.transform.eulerAngles.z);
			GetComponent<SpriteRenderer>().enabled = false;
			yield return new WaitForSeconds (Random.Range (0.05f, 0.2f));
			valot.transform.eulerAngles = new Vector3 (valot.transform.eulerAngles.x, 0, valot.transform.eulerAngles.z);
			GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0.5f);
			GetComponent<SpriteRenderer>().enabled = true;
		}
	}
}
