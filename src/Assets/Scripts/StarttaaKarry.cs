using UnityEngine;

// Kahvasta vetäminen käynnistää kärryn (sen animaation ja äänen).
public class StarttaaKarry : MonoBehaviour
{
    public GameObject karry;

    public void aloitappa()
    {
        karry.GetComponent<Animator>().enabled = true;
        if (karry.GetComponent<AudioSource>())
        {
            karry.GetComponent<AudioSource>().Play();
        }
    }
}
