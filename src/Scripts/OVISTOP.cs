/*
 * While a collider named "Kiila" stays in this trigger, it holds fridge1hatch2null3 on ovilukko's
 * OpenSomethingScript at 55, and sets it to 4 when that collider leaves.
 */
using UnityEngine;

public class OVISTOP : MonoBehaviour {
    public GameObject ovilukko;

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Kiila")
        {
            // Writes only when the value is not already 55, and skips the write when ovilukko is
            // unset.
            if(ovilukko && ovilukko.GetComponent<OpenSomethingScript>().fridge1hatch2null3 != 55)
            {
                ovilukko.GetComponent<OpenSomethingScript>().fridge1hatch2null3 = 55;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Kiila" && ovilukko)
        {
            ovilukko.GetComponent<OpenSomethingScript>().fridge1hatch2null3 = 4;
        }
    }
}
