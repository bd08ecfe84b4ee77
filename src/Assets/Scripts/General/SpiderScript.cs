/*
 * Trigger zone for a creature held in spida. While the player stays inside, spida turns to face
 * them, and an explosion pushes it upward. On the object named RatRunneri, the first player entry
 * instead plays a scare and removes the zone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SpiderScript : MonoBehaviour {

    public GameObject spida;
    public GameObject playeri;

    // Use this for initialization
    void Start () {
       
    }
	
	// Update is called once per frame
	void Update () {
		// Finds the Player again whenever the reference is empty, such as after the player object
		// has been destroyed.
		if (playeri == null)
        {
            playeri = GameObject.FindGameObjectWithTag("Player");
        }
	}
	


    void OnTriggerStay2D(Collider2D playa)
    {
        if (this.gameObject.name != "RatRunneri")
        {
            if (playa.gameObject.tag == "Player")
            {
                Quaternion rotation = Quaternion.LookRotation(playeri.transform.position - spida.transform.position, spida.transform.TransformDirection(Vector3.up));
                // Only the z and w parts of the LookRotation are kept, so spida turns about the z
                // axis in the 2D plane.
                spida.transform.rotation = new Quaternion(0f, 0f, rotation.z, rotation.w);
            }
            if (playa.gameObject.tag == "Explosion")
            {
                spida.GetComponent<Rigidbody2D>().AddForce(Vector2.up * 1500);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D playa)
    {
        if (this.gameObject.name == "RatRunneri" && spida && playa.gameObject.tag == "Player")
        {
            spida.GetComponent<Animator>().SetTrigger("ScaryHuman");
            if (spida.GetComponent<AudioSource>())
            {
                spida.GetComponent<AudioSource>().PlayDelayed(1);
                // The three-second destroy outlasts the one-second PlayDelayed, so the sound can
                // start before spida is removed. Without an AudioSource, spida is left in place.
                Destroy(spida, 3);
            }
            Destroy(this.gameObject);

        }

    }
}
