/*
 * Makes a breakable object shatter when certain colliders hit it or enter its trigger. The choice
 * depends on the other object's tag and name, on this object's own name, and on the scene name
 * read from the Player's HandCollide. Each break path is a coroutine that sets destroyingItself,
 * hides this object's sprite and colliders, shows the broken-piece objects and plays breaksound,
 * then destroys objects after a delay or a fade. The fade paths lower the alpha of sprite and
 * spritetwo from 1 to 0 over fadeOutTime through the shared spriteColor field. StartDestruction
 * lets other code start the fading break directly.
 */
using UnityEngine;
using System.Collections;

public class DangerZone : MonoBehaviour
{

    /// <summary>
    /// Only alpha is overwritten by the fade loops; the inspector's RGB is applied unchanged to
    /// every faded renderer.
    /// </summary>
    public Color spriteColor = Color.white;
    public float fadeOutTime = 0.5f;

    public GameObject child;
    public GameObject childsecond;
    /// <summary>
    /// Delay in destructionDerby between showing the broken child and destroying this object.
    /// </summary>
    public float waituntildestruction = 0.2f;
    public AudioSource breaksound;
    public SpriteRenderer spritetwo;
    public SpriteRenderer sprite;

    /// <summary>
    /// Set true at the start of every break coroutine and not reset anywhere in this class.
    /// </summary>
    public bool destroyingItself;

    public GameObject krokotiilikrokotiili;

    void Start()
    {


    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Collisions with an object named Trail are ignored entirely.
        if (coll.gameObject.name != "Trail")
        {
            // A Toolbox that has DestroyWithTime is told to explode, and the break rules below
            // still apply to it as well.
            if (coll.gameObject.name == "Toolbox")
            {
                if (coll.gameObject.GetComponent<DestroyWithTime>())
                {
                    coll.gameObject.GetComponent<DestroyWithTime>().ToolboxExplode();
                }
            }
            // Objects that break this one are CollusionObject only in scene Dementia2, any Tool,
            // TickingBomb except in scene School3, BounceBall and HeavyBallero. Each check looks
            // up the Player's HandCollide again.
            if ((coll.gameObject.tag == "CollusionObject" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "Dementia2") || coll.gameObject.tag == "Tool" || (coll.gameObject.tag == "TickingBomb" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "School3") || coll.gameObject.tag == "BounceBall" || coll.gameObject.tag == "HeavyBallero")
            {
                // pizzaBreakableD fades out instead of vanishing, but a TickingBomb does not break
                // it.
                if (this.gameObject.name == "pizzaBreakableD" && coll.gameObject.tag != "TickingBomb")
                {
                    StartCoroutine(destructionDerbyDF());
                }
                else if (this.gameObject.name == "RopeThing" && coll.gameObject.name == "KnifeSmall")
                {
                    // Only a KnifeSmall gives RopeThing the rope-cutting break; any other
                    // qualifying hit reaches the plain break below unless the hitter is rock for
                    // grab.
                    StartCoroutine(destructionDerbyRope());
                }
                else if (this.gameObject.name != "knife_holder" && this.gameObject.name != "pizzaPart" && coll.gameObject.name != "rock for grab" && this.gameObject.name != "pizzaBreakableD")
                {
                    // knife_holder and pizzaPart never take the plain break from a collision, and
                    // an object named rock for grab never causes one.
                    StartCoroutine(destructionDerby());
                }
            }
            else if (coll.gameObject.tag == "CollusionObject" && this.gameObject.name == "SandCastle")
            {
                // SandCastle also breaks from any CollusionObject, regardless of scene.
                StartCoroutine(destructionDerby());
            }

            // This check runs after the ones above rather than instead of them, so BakePaper can
            // start a break here in the same call as a break chosen above.
            if (this.gameObject.name == "BakePaper" && coll.gameObject.name != "trash_paper_ball")
            {
                StartCoroutine(destructionDerbyDF());
            }
        }
    }


    void OnTriggerEnter2D(Collider2D coll)
    {

        // pullo2 entering the trigger in scene YoungBoss starts the delayed break, independently
        // of the tag checks below.
        if (coll.gameObject.name == "pullo2" &&
            GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "YoungBoss")
        {
            StartCoroutine(destructionDerbyKROKO());
        }

        // For Explosion or Tool triggers, pizzaBreakableD and knife_holder fade, and RopeThing
        // uses the rope break only for KnifeSmall. Other objects except pizzaPart take the plain
        // break, but only from an Explosion.
        if (coll.gameObject.tag == "Explosion" || coll.gameObject.tag == "Tool")
        {
            if (this.gameObject.name == "pizzaBreakableD")
            {
                StartCoroutine(destructionDerbyDF());
            }
            else if (this.gameObject.name == "RopeThing" && coll.gameObject.name == "KnifeSmall")
            {
                StartCoroutine(destructionDerbyRope());
            }
            else if (this.gameObject.name == "knife_holder" && this.gameObject.name != "pizzaBreakableD")
            {
                StartCoroutine(destructionDerbyDF());
            }
            else if (coll.gameObject.tag != "Tool" && this.gameObject.name != "pizzaPart")
            {
                StartCoroutine(destructionDerby());
            }
        }
        else if (coll.gameObject.tag == "CollusionObject" && this.gameObject.name == "SandCastle")
        {
            StartCoroutine(destructionDerby());
        }
    }

    /// <summary>
    /// Lets other code start the fading break without any collision.
    /// </summary>
    public void StartDestruction()
    {
        StartCoroutine(destructionDerbyDF());
    }
    /// <summary>
    /// Hides the sprite and whichever of BoxCollider2D and PolygonCollider2D are present, shows
    /// child, plays the sound, then waits waituntildestruction seconds before destroying.
    /// </summary>
    IEnumerator destructionDerby()
    {
        destroyingItself = true;
        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;

        if (this.GetComponent<BoxCollider2D>())
        {
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (this.GetComponent<PolygonCollider2D>())
        {
            this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }
        child.SetActive(true);
        breaksound.Play();
        yield return new WaitForSeconds(waituntildestruction);
        // When child is named sandcastle_break_frame3, this object is kept in the scene, hidden
        // and without colliders.
        if (child.name != "sandcastle_break_frame3")
        {
            Destroy(this.gameObject);
        }

    }
    /// <summary>
    /// Frees pieces to fall under physics. child, its first child when that has a Rigidbody2D,
    /// childsecond, sprite and spritetwo are all unparented and made non-kinematic. childsecond,
    /// sprite and spritetwo fade and are destroyed with this object.
    /// </summary>
    IEnumerator destructionDerbyRope()
    {
        destroyingItself = true;
        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;

        if (this.GetComponent<PolygonCollider2D>())
        {
            this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }
        child.SetActive(true);
        // child needs a Rigidbody2D and at least one child transform, and the other pieces need
        // Rigidbody2D and Outline, or these calls throw and stop the coroutine partway.
        child.GetComponent<Rigidbody2D>().isKinematic = false;
        child.transform.SetParent(null);
        if (child.transform.GetChild(0).GetComponent<Rigidbody2D>())
        {
            child.transform.GetChild(0).GetComponent<Rigidbody2D>().isKinematic = false;
            child.transform.GetChild(0).GetComponent<Rigidbody2D>().simulated = true;
            child.transform.GetChild(0).transform.SetParent(null);
        }
        childsecond.SetActive(true);
        childsecond.transform.SetParent(null);
        childsecond.GetComponent<Rigidbody2D>().isKinematic = false;
        childsecond.GetComponent<Outline>().enabled = false;

        sprite.gameObject.SetActive(true);
        sprite.transform.SetParent(null);
        sprite.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        sprite.gameObject.GetComponent<Outline>().enabled = false;

        spritetwo.gameObject.SetActive(true);
        spritetwo.transform.SetParent(null);
        spritetwo.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        spritetwo.gameObject.GetComponent<Outline>().enabled = false;
        breaksound.Play();
        yield return new WaitForSeconds(0f);
        float fade = 0f;
        float startTime = Time.time;

        fade = 1;
        spriteColor.a = fade;
        sprite.color = spriteColor;
        startTime = Time.time;
        while (fade > 0)
        {
            // Alpha falls linearly with elapsed time. With fadeOutTime 0.5, 0.1 s gives 0.8. Lerp
            // clamps its factor, so alpha reaches 0 and the loop ends on the first frame at or
            // past fadeOutTime.
            fade = Mathf.Lerp(1, 0, (Time.time - startTime) / fadeOutTime);
            spriteColor.a = fade;
            sprite.color = spriteColor;
            spritetwo.color = spriteColor;
            // childsecond's own SpriteRenderer fades only in this path.
            childsecond.GetComponent<SpriteRenderer>().color = spriteColor;
            yield return null;
        }

        // child and its former first child are not destroyed here, so they stay in the scene after
        // being unparented.
        Destroy(this.gameObject);
        Destroy(childsecond);
        Destroy(sprite.gameObject);
        Destroy(spritetwo.gameObject);

    }
    /// <summary>
    /// Like the plain break, but it also shows childsecond and fades sprite and spritetwo, then
    /// destroys this object, child and childsecond together.
    /// </summary>
    IEnumerator destructionDerbyDF()
    {
        destroyingItself = true;
        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        if (this.GetComponent<BoxCollider2D>())
        {
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (this.GetComponent<PolygonCollider2D>())
        {
            this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }
        child.SetActive(true);
        childsecond.SetActive(true);
        breaksound.Play();
        float fade = 0f;
        float startTime = Time.time;

        fade = 1;
        // Alpha is reset to 1 before the loop, because spriteColor still holds 0 from any earlier
        // fade.
        spriteColor.a = fade;
        sprite.color = spriteColor;
        spritetwo.color = spriteColor;
        startTime = Time.time;
        while (fade > 0)
        {
            fade = Mathf.Lerp(1, 0, (Time.time - startTime) / fadeOutTime);
            spriteColor.a = fade;
            sprite.color = spriteColor;
            spritetwo.color = spriteColor;
            yield return null;
        }

        Destroy(this.gameObject);
        Destroy(child);
        Destroy(childsecond);


    }


    /// <summary>
    /// Same as the fading break, but it waits 0.2 s before hiding anything; destroyingItself is
    /// already true during that wait.
    /// </summary>
    IEnumerator destructionDerbyKROKO()
    {
        destroyingItself = true;
        yield return new WaitForSeconds(0.2f);


        this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        if (this.GetComponent<BoxCollider2D>())
        {
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (this.GetComponent<PolygonCollider2D>())
        {
            this.gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }
        child.SetActive(true);
        childsecond.SetActive(true);
        breaksound.Play();

        float fade = 0;
        float startTime = Time.time;
        fade = 1;
        spriteColor.a = fade;
        sprite.color = spriteColor;
        spritetwo.color = spriteColor;

        startTime = Time.time;
        while (fade > 0)
        {
            fade = Mathf.Lerp(1, 0, (Time.time - startTime) / fadeOutTime);
            spriteColor.a = fade;
            sprite.color = spriteColor;
            spritetwo.color = spriteColor;
            yield return null;
        }

        Destroy(this.gameObject);
        Destroy(child);
        Destroy(childsecond);


    }

}
