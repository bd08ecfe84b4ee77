/*
 * Tips this object over the first time a Ballero hits it: the joint and motor are switched on and
 * the outline is hidden. After a sound, the motor stops and the body freezes in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KaatuvaRoskis : MonoBehaviour {

    public HingeJoint2D Jointti;
    /// <summary>
    /// Keeps the tipping to the first qualifying hit.
    /// </summary>
    bool once;

    void OnCollisionEnter2D (Collision2D coll)
    {
        if(coll.gameObject.tag == "Ballero" && once != true)
        {
            once = true;
            Jointti.enabled = true;
            GetComponent<HingeJoint2D>().useMotor = true;

            if(GetComponent<Outline>())
            {
                GetComponent<Outline>().enabled = false;
            }

            StartCoroutine(shutdown());
        }
    }

    IEnumerator shutdown()
    {
        yield return new WaitForSeconds(0.2f);
        gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(1.3f);
        Jointti.useMotor = false;
        gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
    }

}
