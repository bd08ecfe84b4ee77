/*
 * On trigger contact, fades the sprite to transparent, then destroys the object. Contacts passing
 * the tag filter play a Destroy animation and sound, freeze the body and fade from full alpha;
 * others disable the polygon collider and fade from alpha 0.1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Projectile : MonoBehaviour {

	public SpriteRenderer sprite;

	public Color spriteColor = Color.white;
	public float fadeOutTime = 0.50f;

	void OnTriggerEnter2D(Collider2D coll) 
	{

		StartCoroutine(destroyProjectile(coll));
}


	IEnumerator destroyProjectile(Collider2D coll)

	{

		float fade = 0;

		if(this.gameObject.GetComponent<Animator>() && coll.gameObject.tag != "TickingBomb" && coll.gameObject.tag != "Tool" && coll.gameObject.tag != "CollusionObject" && coll.gameObject.tag != "Player" && coll.gameObject.tag != "HurtsArm" && coll.gameObject.tag != "ObjectHand")
		{
			fade = 1;
			this.gameObject.GetComponent<Animator>().SetTrigger("Destroy");
			this.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			this.gameObject.GetComponent<AudioSource>().Play();
		}
		else
		{
			fade = 0.1f;
			// Overwrites the field, so the shorter fade stays on this instance.
			fadeOutTime = 0.25f;
			this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
		}
		float startTime = Time.time;
		float startFade = fade;

		spriteColor.a = fade;
		sprite.color = spriteColor;
		startTime = Time.time;
		while (fade > 0)
		{
			// Lerp clamps its factor at 1, so alpha reaches exactly 0 and ends the loop; with
			// startFade 1 and fadeOutTime 0.5, alpha is 0.5 after 0.25 seconds.
			fade = Mathf.Lerp(startFade, 0f, (Time.time - startTime) / fadeOutTime);

			spriteColor.a = fade;
			sprite.color = spriteColor;
			yield return null;        
		}

		Destroy(this.gameObject);
	}

}
