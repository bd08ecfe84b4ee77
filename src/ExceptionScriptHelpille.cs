/*
 * Sets the TAPAHTUU flag when particular objects touch this one, judged by name or tag together
 * with the scene name held in the Player's HandCollide. Collisions count only while
 * PointsScript.instance.HelpIsOn is true, while trigger entries count regardless of it. The flag
 * is only ever set true here, never cleared.
 */
using UnityEngine;

public class ExceptionScriptHelpille : MonoBehaviour {
    public bool TAPAHTUU;


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (PointsScript.instance.HelpIsOn)
        {
            // rock for grab, Scissors and Karttapallo count in any scene; the names below count
            // only in the scenes paired with them.
            if (collision.gameObject.name == "rock for grab")
            {
                TAPAHTUU = true;
            }
            if (collision.gameObject.name == "Scissors")
            {
                TAPAHTUU = true;
            }
            if (collision.gameObject.name == "Karttapallo")
            {
                TAPAHTUU = true;
            }
            // Rengas counts in Party1, Bicycle1 and Bicycle3, Barrel only in Holidays2, and Hatch
            // only in Bicycle2.
            if (collision.gameObject.name == "Rengas" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Party1")
            {
                TAPAHTUU = true;
            }
            if (collision.gameObject.name == "Barrel" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Holidays2")
            {
                TAPAHTUU = true;
            }
            if (collision.gameObject.name == "Rengas" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Bicycle1")
            {
                TAPAHTUU = true;
            }
            if (collision.gameObject.name == "Rengas" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Bicycle3")
            {
                TAPAHTUU = true;
            }
            if (collision.gameObject.name == "Hatch" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Bicycle2")
            {
                TAPAHTUU = true;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // In Work1 and Eldercare1 any collider entering the trigger sets the flag; in Work3 and
        // Holidays1 only a CollusionObject does.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Work1")
        {
            TAPAHTUU = true;
        }
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Eldercare1")
        {
            TAPAHTUU = true;
        }
        if(collision.gameObject.tag == "CollusionObject" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Work3")
        {
            TAPAHTUU = true;
        }
        if(collision.gameObject.tag == "CollusionObject" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Holidays1")
        {
            TAPAHTUU = true;
        }
    }
}
