/*
 * Pushes any object with a Rigidbody2D on layer 8, 13 or 16 away from this object's position when
 * its collider enters this trigger, using a fixed impulse of 40 and layer-specific handling.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	 private void OnTriggerEnter2D(Collider2D other) {
	 	 // Layer 8 bodies are pushed only if already non-kinematic; their hinge joint is disabled
	 	 // first so it no longer constrains them.
	 	 if (other.gameObject.layer == 8 && other.gameObject.GetComponent<Rigidbody2D>() != null && !other.gameObject.GetComponent<Rigidbody2D>().isKinematic) 
		 {
			if (other.gameObject.GetComponent<HingeJoint2D>() != null) 
			{
				other.gameObject.GetComponent<HingeJoint2D>().enabled = false;
			}
			print ("!!!" + other.name);
			// This vector points from the other object toward this one, so negating it pushes
			// outward; coincident positions give a zero vector and therefore no force.
			Vector2 velocity = transform.position - other.transform.position;
			velocity.Normalize ();
			other.gameObject.GetComponent<Rigidbody2D>().AddForce (-velocity * 40f, ForceMode2D.Impulse);
		 }
		 
		 if (other.gameObject.layer == 13 && other.gameObject.GetComponent<Rigidbody2D>() != null) 
		 {
		 	 print ("PLAST!");
			 // Layers 13 and 16 switch kinematic bodies to dynamic first, since AddForce would
			 // otherwise not move them.
			 if (other.gameObject.GetComponent<Rigidbody2D>().isKinematic) 
			 {
			 	other.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			 }
			 Vector2 velocity = transform.position - other.transform.position;
			 velocity.Normalize ();
			 other.gameObject.GetComponent<Rigidbody2D>().AddForce (-velocity * 40f, ForceMode2D.Impulse);
		 }
		 
		 if (other.gameObject.layer == 16 && other.gameObject.GetComponent<Rigidbody2D>() != null) 
		 {
			if (other.gameObject.GetComponent<Rigidbody2D>().isKinematic) 
			{
				other.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			}
			Vector2 velocity = transform.position - other.transform.position;
			velocity.Normalize ();
			other.gameObject.GetComponent<Rigidbody2D>().AddForce (-velocity * 40f, ForceMode2D.Impulse);
			// After the push, layer-16 objects carrying a DangerZone also begin their destruction.
			if (other.gameObject.GetComponent<DangerZone>()){other.gameObject.GetComponent<DangerZone>().StartDestruction();}
		 }
		 

	 }
}
