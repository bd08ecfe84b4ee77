using UnityEngine;

// Hylly/köysi jonka päällä olevat tavarat pääsevät liukumaan alas kun se irtoaa.
public class Slippery : MonoBehaviour
{
    public Rigidbody2D[] liukuvat;

    public void OUJEAAA()
    {
        for (int i = 0; i < liukuvat.Length; i++)
        {
            if (liukuvat[i])
            {
                liukuvat[i].isKinematic = false;
                liukuvat[i].constraints = RigidbodyConstraints2D.None;
            }
        }
    }
}
