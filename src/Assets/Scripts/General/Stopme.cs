/*
 * Stops a bonus ball tagged Ballero when it hits scenery, fires its animation trigger, removes it
 * after 2.5 seconds, and spawns a copy near the origin two seconds after the hit. Balls hitting
 * any other object just play their own sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stopme : MonoBehaviour
{
    /// <summary>
    /// Guard for NEWSPANW: non-null while a respawn is pending, so further hits during the wait
    /// skip both the fanfare and the extra copy.
    /// </summary>
    GameObject bpallo;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision other)
    {
        //Bonuspallo pysäytetään, kun se osuu maisemaan.
        if (this.gameObject.tag == "Scenery" && other.gameObject.tag == "Ballero")
        {
            other.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

            other.gameObject.GetComponent<Animator>().SetTrigger("Kekkuulio");

            StartCoroutine(NEWSPANW(other.gameObject));

            Destroy(other.gameObject, 2.5f);

        }
        else if(other.gameObject.tag == "Ballero")
        {
            other.gameObject.GetComponent<AudioSource>().Play();
        }

    }

        IEnumerator NEWSPANW(GameObject oz)
    {
        if (bpallo == null)
        {
            //Daa daa daa daa daaaaaaaan!!!
            GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().sounds.PlayFanfareSound();

            //Luodaan uusi pallo parin sekunnin pääät.
            bpallo = this.gameObject;
            // Two seconds is below the 2.5-second Destroy delay, so oz still exists when it is
            // copied.
            yield return new WaitForSeconds(2);
            bpallo = null;
            bpallo = Instantiate(oz, new Vector3(0, 0, -2), Quaternion.identity);
            bpallo.transform.localScale = new Vector3(1, 1, 1);
            bpallo = null;
        }
        else
        {
            yield return new WaitForSeconds(0);
        }

    }
}
