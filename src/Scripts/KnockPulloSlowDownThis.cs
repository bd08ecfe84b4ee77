/*
 * On the first contact with a bottle, slows this body and nudges the bottle to the left.
 */
using UnityEngine;

public class KnockPulloSlowDownThis : MonoBehaviour {

    bool collisionpump;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collisionpump == false)
        {
            if (collision.gameObject.tag == "NotYetPullo" || collision.gameObject.tag == "Pullo")
            {  
                // Dividing by 5 turns a velocity of (10, -5) into (2, -1), and the higher drag
                // then keeps it slowing.
                GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity / 5;
                GetComponent<Rigidbody2D>().angularDrag = 0.9f;
                GetComponent<Rigidbody2D>().drag = 0.9f;
                collision.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector2.left * 45);
                // Later contacts are ignored.
                collisionpump = true;
            }
        }
    }
}
