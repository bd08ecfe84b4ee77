using UnityEngine;

// Kerättävän / hajoavan esineen hehku (lapsiobjekti), joka pyörii. Kerätessä sammuu, takaisin kasvaessa syttyy.
public class GlowSpinner : MonoBehaviour
{
    public float spinspeed = 30f;

    void Update()
    {
        transform.Rotate(0, 0, spinspeed * Time.deltaTime);
    }

    public void KillGlow()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }

    public void RecreateGlow()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
