/*
 * Reacts to the first 2D collision or trigger contact with this object, and both handlers run the
 * same steps. They enable this object's Animator, set the shared hitpoints value to 1, call
 * StartLoseRollBack(true) on the player's HandCollide and play two sounds from the "Sounds"
 * object.
 */
using UnityEngine;

public class Jalkaa : MonoBehaviour {
	
	private void OnCollisionEnter2D(Collision2D collision)
	{
		this.gameObject.GetComponent<Animator> ().enabled = true;
		PointsScript.instance.hitpoints = 1;
		GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().StartLoseRollBack(true);
		GameObject.Find ("Sounds").GetComponent<HandSounds> ().crash [0].GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Sounds").GetComponent<HandSounds> ().pain [1].GetComponent<AudioSource> ().Play ();
		// Removing this component ends the reaction after one contact, so later hits leave
		// hitpoints and sounds alone.
		Destroy (this.gameObject.GetComponent<Jalkaa>());
	}
	
	private void OnTriggerEnter2D(Collider2D collision)
	{
		this.gameObject.GetComponent<Animator> ().enabled = true;
		PointsScript.instance.hitpoints = 1;
		GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().StartLoseRollBack(true);
		GameObject.Find ("Sounds").GetComponent<HandSounds> ().crash [0].GetComponent<AudioSource> ().Play ();
		GameObject.Find ("Sounds").GetComponent<HandSounds> ().pain [1].GetComponent<AudioSource> ().Play ();
		Destroy (this.gameObject.GetComponent<Jalkaa>());
	}
	
}
