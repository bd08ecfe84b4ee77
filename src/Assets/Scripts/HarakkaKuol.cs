/*
 * Watches the object tagged HeavyBallero. Once it passes this object's x position, it sets
 * hitpoints to 1 and starts the player's losing roll-back.
 */
using UnityEngine;

public class HarakkaKuol : MonoBehaviour {

    public GameObject haraks;


    // Use this for initialization
    void Start()
    {
        haraks = GameObject.FindGameObjectWithTag("HeavyBallero");
    }
	
	// Update is called once per frame
	void Update()
    {

        if (PointsScript.instance.hitpoints < 3)
        {
            // Destroy is deferred until the end of the frame, so the check below still runs this
            // frame.
            Destroy(this);
        }

        if (haraks != null)
        {
            if (haraks.transform.position.x > transform.position.x)
            {
                PointsScript.instance.hitpoints = 1;
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().StartLoseRollBack(true);
                // Clearing the reference stops the roll-back from firing again.
                haraks = null;
            }
        }
        
	}
}
