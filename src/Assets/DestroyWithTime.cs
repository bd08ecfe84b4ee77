/*
 * Runs one of two destruction sequences on this object. StartDestroy retags it, plays the fuse
 * sound and starts BoBomb: an animated 2.5 s countdown, then the object is hidden and frozen, the
 * explosion child is shown with a random sound from explos, and the object is destroyed about 3.15
 * s after the call. ToolboxExplode starts ToolBoxDie instead, which shows the explosion, fades it
 * out and removes both objects after 1 s. Collisions only set the animator's "rightHit" trigger,
 * and only for the object named "Toolbox".
 */
using UnityEngine;
using System.Collections;

public class DestroyWithTime : MonoBehaviour
{

    public GameObject explosion;
    public AudioSource explosionsound;
    public GameObject[] explos;

    public void StartDestroy()
    {
        // The tag changes before the countdown starts, so the object carries "TickingBomb" for the
        // whole 2.5 s wait.
        this.gameObject.tag = "TickingBomb";
        explosionsound.Play();
        StartCoroutine(BoBomb());
    }
    IEnumerator BoBomb()
    {
        this.GetComponent<Outline>().enabled = false;
        this.gameObject.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(2.5f);
        this.gameObject.GetComponent<Animator>().enabled = false;
        // Needs at least two AudioSources on this object, taken in component order: index 0 is
        // switched off and index 1 is switched on.
        GetComponents<AudioSource>()[0].enabled = false;
        GetComponents<AudioSource>()[1].enabled = true;
        this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
        this.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        this.gameObject.transform.rotation = Quaternion.identity;
        // Rotation is reset first, and then every axis is frozen, so the invisible object stays
        // put where it went off.
        this.gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        explosion.SetActive(true);
        // The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1 can
        // be picked.
        explos[Random.Range(0, explos.Length)].GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        // Timeline after the fuse: the blast collider is live for 0.5 s, the sprite is cleared
        // 0.05 s later and the object is destroyed 0.1 s after that.
        explosion.GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.05f);
        explosion.GetComponent<SpriteRenderer>().sprite = null;
        yield return new WaitForSeconds(0.1f);
        Destroy(this.gameObject);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (this.gameObject.name == "Toolbox")
        {
            if (coll.gameObject.name == "Baby7_shelf (1)" || coll.gameObject.name == "clamp-right")
            {
                this.gameObject.GetComponent<Animator>().SetTrigger("rightHit");
            }
        }
    }

    public void ToolboxExplode()
    {
        StartCoroutine(ToolBoxDie());
    }
    IEnumerator ToolBoxDie()
    {
        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        // The length check lets an empty explos array skip the sound.
        if (explos.Length > 0)
        {
            explos[Random.Range(0, explos.Length)].GetComponent<AudioSource>().Play();
        }
        explosion.SetActive(true);
        // Both removals are scheduled for 1 s from now. The fade below takes nine 0.1 s waits,
        // reaching alpha 0 at about 0.9 s, so it ends before this object and its coroutine are
        // gone.
        Destroy(explosion, 1f);
        Destroy(this.gameObject, 1f);
        yield return new WaitForSeconds(0.1f);
        // Alpha falls by 0.1 per step, from 0.8 down to 0.0.
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.8f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.7f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.6f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.5f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.4f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.3f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.2f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.1f);
        yield return new WaitForSeconds(0.1f);
        explosion.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.0f);

    }
}
