/*
 * Releases this body to physics once the rope's DangerZone reports destroyingItself. A collision
 * with an object named "Skewer" kills the glow on that skewer's GlowSpinner child.
 */
using UnityEngine;

public class Lintukoto : MonoBehaviour {



    bool keepchecking = true;
    public GameObject rope;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
    {
		if(rope && rope.GetComponent<DangerZone>().destroyingItself && keepchecking == true)
        {
            // Clearing keepchecking makes the release happen only once, even while
            // destroyingItself stays true.
            keepchecking = false;
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        }
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.name == "Skewer")
        {
            collision.gameObject.GetComponentInChildren<GlowSpinner>().KillGlow();
        }
    }
}
