using UnityEngine;

// Pallokasa: kun pallo otetaan, sen paikalle tulee uusi (kerran per pallo).
public class TeePalloistaPalloja : MonoBehaviour
{
    public GameObject pallo;
    private Vector3 alkupaikka;
    private Quaternion alkukierto;
    private bool tehty;

    void Start()
    {
        alkupaikka = transform.position;
        alkukierto = transform.rotation;
    }

    public void tee()
    {
        if (!tehty)
        {
            tehty = true;
            Instantiate(pallo, alkupaikka, alkukierto);
        }
    }
}
