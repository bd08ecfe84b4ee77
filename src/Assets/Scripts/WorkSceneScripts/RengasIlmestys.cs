using UnityEngine;

// Kun käsi koskee tähän, rengas ilmestyy. onnimannijamatikka kertoo OrderNumberSkriptille että rengas ilmestyi (se nollaa sen).
public class RengasIlmestys : MonoBehaviour
{
    public GameObject rengas;
    public bool onnimannijamatikka;

    void OnTriggerEnter2D(Collider2D other)
    {
        if ((other.gameObject.tag == "Player" || other.gameObject.tag == "ObjectHand") && !rengas.activeSelf)
        {
            rengas.SetActive(true);
            onnimannijamatikka = true;
        }
    }
}
