/*
 * Holds a hatch still while paikoillaan is set, and makes this object heavy once it is cleared.
 */
using UnityEngine;

public class Kiilaskripti : MonoBehaviour
{
    public bool paikoillaan;

    void OnCollisionEnter2D(Collision2D collision)
    {
        print(collision.gameObject.name);
        if (collision.gameObject.name == "HatchSmall" && paikoillaan == true)
        {
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            collision.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            collision.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        }
    }
	void Update () {
		// Mass is 8 after the first pass, so the change happens once, and only when mass was
		// exactly 1.
		if(paikoillaan == false && gameObject.GetComponent<Rigidbody2D>().mass == 1)
        {
            gameObject.GetComponent<Rigidbody2D>().mass = 8;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
            print("TAKAS!");
        }
	}
}
