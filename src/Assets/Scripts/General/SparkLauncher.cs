using UnityEngine;

public class SparkLauncher : MonoBehaviour {



	// Use this for initialization
	void Start () {

        //Etsitään prefabi, josta sparkit lähtivät.
        GameObject ansa = GameObject.Find("TrapMachine");

        ProjectileSpawner ulos = ansa.GetComponent<ProjectileSpawner>();
        //Mitä prefabi jätti spawnatessaan? Sillä on joku arvo.
        if (ulos.projectileNumber == 3)
        { 
            this.GetComponent<Rigidbody2D>().AddForce(transform.up * 1500);
        this.GetComponent<Rigidbody2D>().AddForce(transform.right * -1800);
        }
        else if(ulos.projectileNumber == 2)
        { 
            this.GetComponent<Rigidbody2D>().AddForce(transform.up * 1500);
        this.GetComponent<Rigidbody2D>().AddForce(transform.right * 1800);
        }
        else if(ulos.projectileNumber == 1)
        { 
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
