using UnityEngine;

// Pallo jota käsi tönäisee. Ääni osumasta; hehku (Outline) pois tönäisyn ajaksi.
public class BalleroScript : MonoBehaviour
{
    public bool balleroGlow = true;

    void Update()
    {
        if (GetComponent<Outline>() && GetComponent<Outline>().enabled != balleroGlow)
        {
            GetComponent<Outline>().enabled = balleroGlow;
        }
    }

    public void playSound()
    {
        GetComponent<AudioSource>().Play();
    }
}
