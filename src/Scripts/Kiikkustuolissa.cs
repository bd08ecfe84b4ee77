/*
 * Mutes drop sounds briefly through DropSound's coroutine and makes kiikkutuali's body dynamic so
 * that physics moves it.
 */
using UnityEngine;

public class Kiikkustuolissa : MonoBehaviour
{
    public GameObject kiikkutuali;
    public void starttaile()
    {
        StartCoroutine(gameObject.GetComponent<DropSound>().cancelsoundsforasec());
        kiikkutuali.GetComponent<Rigidbody2D>().isKinematic = false;
    }
}
