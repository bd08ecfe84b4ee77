using UnityEngine;

// "TONTTU": tonttu herää (animaatio ja ääni) kun luukku avataan.
public class TonttuScripti : MonoBehaviour
{
    public void HardToBeTonttu()
    {
        GetComponent<Animator>().enabled = true;
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
