using UnityEngine;

// Hajoaa kun pallo osuu. breakingbad on lepotilassa true; hajotessa false, ja OrderNumberSkripti laskee sen ja palauttaa trueksi.
public class BreakThisWithBallTouch : MonoBehaviour
{
    public bool breakingbad = true;
    private bool rikki;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ballero" && !rikki)
        {
            rikki = true;
            breakingbad = false;
            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Play();
            }
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
        }
    }
}
