using UnityEngine;

// Avattava juttu joka saa jotain tapahtumaan: irrotessaan nousee ylös, avattaessa kamera seuraa ja IWannaDoSomething ilmestyy.
public class GetObjectDoingSomething : MonoBehaviour
{
    public CameraScript camerascript;
    public GameObject IWannaDoSomething;

    public void riseUp()
    {
        Rigidbody2D rb = GetComponent<Rigidbody2D>();
        rb.gravityScale = -Mathf.Abs(rb.gravityScale);
    }
}
