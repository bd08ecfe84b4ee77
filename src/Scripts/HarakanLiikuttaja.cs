/*
 * Moves this object along a chain of waypoint objects and, at the last one, runs a scene-dependent
 * finish before sending it to karkupaikka. Start hides and stacks waypoints named "1 (n)" so they
 * come off in ascending order. Update only steps toward the current target after startit has set
 * moving, and pops the next waypoint on each arrival. On the last arrival it either releases
 * pulleropullo and swaps the harakka1/harakka2 objects, triggers the end sequence in "OldBoss", or
 * just swaps them. startit also rescales speed from PointsScript's HelpNumber and the scene name,
 * and Krokoveteen plays the splash motion of roiskeet in "YoungBoss".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HarakanLiikuttaja : MonoBehaviour
{
    /// <summary>
    /// Stays false until startit runs, so nothing moves before then, but the arrival check in
    /// Update still runs every frame.
    /// </summary>
    bool moving;
    public float speed = 5f;
    /// <summary>
    /// A non-generic stack of waypoint GameObjects, filled in Start; each pop is cast back with "as
    /// GameObject".
    /// </summary>
    public Stack nextpoint = new Stack();
    public GameObject moveToThis;
    public GameObject pulleropullo;
    public GameObject karkupaikka;

    /// <summary>
    /// Once true, the pulleropullo branch is skipped, so later arrivals at karkupaikka fall through
    /// to the plain swap branch.
    /// </summary>
    public bool singles;
    public bool karkuunmen;
    public GameObject harakka1;
    public GameObject harakka2;
    /// <summary>
    /// Exclusive upper bound of the random roll made at each waypoint; with 12, each of the two
    /// sounds has a 1 in 12 chance, and 999 turns the roll off entirely.
    /// </summary>
    public int kuinkausein = 12;
    public GameObject roiskeet;

    void Start()
    {
        // More than 25 stored deaths slows the object by 5% outside "OldBoss", e.g. 5 becomes
        // 4.75, before startit applies any further factor.
        if (PlayerPrefs.GetInt("Leveldeaths") > 25)
        {
            if(SceneManager.GetActiveScene().name != "OldBoss")
            {
                speed = speed * 0.95f;
            }
        }

        // The count of "CollusionFruit"-tagged objects decides how many names are tried, from "1
        // (GETTI)" down to "1 (1)"; missing names are skipped, and waypoints numbered above that
        // count are never found.
        int GETTI = GameObject.FindGameObjectsWithTag("CollusionFruit").Length;

        // Counting down while pushing leaves "1 (1)" on top, so pops visit the waypoints in
        // ascending order.
        for (int y = GETTI; y>0; y--)
        {
            if (GameObject.Find("1 (" + y + ")") != null)
            {
                GameObject.Find("1 (" + y + ")").GetComponent<SpriteRenderer>().enabled = false;
            }
            if (GameObject.Find("1 (" + y + ")") != null)
            {
                nextpoint.Push(GameObject.Find("1 (" + y + ")"));
            }
        }

        // If no waypoint was found, Stack.Pop on the empty stack throws InvalidOperationException.
        moveToThis = nextpoint.Pop() as GameObject;
    }

    void OnTriggerEnter2D(Collider2D ploo)
    {
        if (ploo.gameObject.tag == "ObjectHand")
        {

        }
        else if (ploo.gameObject.tag == "Player")
        {

        }
    }

    void Update()
    {
        if (moving)
        {
            if (transform.position != moveToThis.transform.position)
            {
                // Each frame moves speed × deltaTime × targetFrameRate units, e.g. 5 × (1/60) × 60
                // = 5; MoveTowards never overshoots, so the target position is reached exactly.
                transform.position = Vector2.MoveTowards(transform.position, moveToThis.transform.position, speed * Time.deltaTime * Application.targetFrameRate);
            }
        }

        // Unity's Vector3 equality is approximate, so this detects arrival once MoveTowards lands
        // on the target.
        if (transform.position == moveToThis.transform.position)
        {
            // Waypoints that carry a CrocoTurner get its tinaTurneri called on arrival.
            if (moveToThis.GetComponent<CrocoTurner>())
            {
                moveToThis.GetComponent<CrocoTurner>().tinaTurneri();
            }

            if (nextpoint.Count != 0)
            {
                moveToThis = nextpoint.Pop() as GameObject;
                if (kuinkausein != 999)
                {
                    // Int Random.Range excludes the max: 0 plays this object's sound, 1 plays
                    // harakka1's, and any other value stays silent.
                    int melod = Random.Range(0, kuinkausein);
                    if (melod == 0)
                    {
                        gameObject.GetComponent<AudioSource>().Play();

                    }
                    if (melod == 1)
                    {
                        harakka1.GetComponent<AudioSource>().Play();
                    }
                }
            }
            else if (singles == false && pulleropullo)
            {
                // Release path for every scene except "OldBoss", with the scene name read from the
                // player's HandCollide.
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "OldBoss")
                {
                    transform.GetChild(1).gameObject.GetComponent<Animator>().enabled = false;
                    pulleropullo.GetComponent<Rigidbody2D>().isKinematic = false;
                    // Only "YoungBoss" swaps pulleropullo to its box collider and starts the
                    // splash coroutine.
                    if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "YoungBoss")
                    {
                        pulleropullo.GetComponent<PolygonCollider2D>().enabled = false;
                        pulleropullo.GetComponent<BoxCollider2D>().enabled = true;
                        StartCoroutine(Krokoveteen());
                    }
                    Destroy(GameObject.Find("HarakanTappaja"));
                    PointsScript.instance.hitpoints = 1;
                    // Unparenting first and then setting the scale to 1 gives the released object
                    // unit scale in world space.
                    pulleropullo.transform.SetParent(null);
                    harakka1.SetActive(false);
                    harakka2.SetActive(true);
                    pulleropullo.transform.localScale = new Vector3(1, 1, 1);
                    pulleropullo.GetComponent<TagChange>().FinalChange();
                    GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().sounds.PlaySuccessSound();
                    // Retargets the escape point, and singles stops this branch from running again
                    // on the next arrival.
                    moveToThis = karkupaikka;
                    singles = true;
                    harakka2.GetComponent<AudioSource>().Play();
                    Camera.main.GetComponent<CameraScript>().enabled = false;
                    karkuunmen = true;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().harakkamove();
                }
                else if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "OldBoss")
                {
                    // "OldBoss" releases nothing: it plays the PUFF trigger, starts the end
                    // sequence and sets kuinkausein to 999 so no further sounds roll.
                    moveToThis = karkupaikka;
                    singles = true;
                    harakka1.GetComponent<Animator>().SetTrigger("PUFF");
                    GameObject.Find("ENDER").GetComponent<ENDSCRIPTI>().endthis();
                    kuinkausein = 999;
                }
            }
            else
            {
                // Reached when singles is true or pulleropullo is unset; because the target stays
                // karkupaikka, this repeats every frame the object sits there.
                harakka1.SetActive(false);
                harakka2.SetActive(true);
                moveToThis = karkupaikka;
                Camera.main.GetComponent<CameraScript>().enabled = false;
                karkuunmen = true;
            }
        }
    }

    /// <summary>
    /// Raises roiskeet ten times by 0.01 at 0.03 s steps (0.1 up), fades both sprites to alpha 0.8,
    /// 0.6 and 0.4, then lowers it eight times by 0.05 (0.4 down) and deactivates it, leaving it
    /// 0.3 below where it started.
    /// </summary>
    IEnumerator Krokoveteen()
    {
        roiskeet.SetActive(true);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.03f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y + 0.01f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.8f);
        roiskeet.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.8f);
        yield return new WaitForSeconds(0.1f);
        roiskeet.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.6f);
        roiskeet.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.1f);
        roiskeet.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
        roiskeet.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        yield return new WaitForSeconds(0.05f);
        roiskeet.transform.position = new Vector2(roiskeet.transform.position.x, roiskeet.transform.position.y - 0.05f);
        roiskeet.SetActive(false);
    }

    /// <summary>
    /// Starts movement and rescales speed once per call, so repeated calls compound. With
    /// HelpNumber 6 or 5, speed is divided by a per-scene factor, e.g. 5 / 1.56 ≈ 3.21 in
    /// "ChildBoss" with 6. With 4, it is multiplied by 0.95, and other values or scenes leave it
    /// unchanged.
    /// </summary>
    public void startit()
    {
        moving = true;
        if (PointsScript.instance.HelpNumber == 6 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            speed = speed / 1.490f;
        }
        else if (PointsScript.instance.HelpNumber == 6 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "ChildBoss")
        {
            speed = speed / 1.560f;
        }
        else if (PointsScript.instance.HelpNumber == 6 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "YoungBoss")
        {
            speed = speed / 1.510f;
        }

        if (PointsScript.instance.HelpNumber == 5 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            speed = speed / 1.480f;
        }
        else if (PointsScript.instance.HelpNumber == 5 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "ChildBoss")
        {
            speed = speed / 1.540f;
        }
        else if (PointsScript.instance.HelpNumber == 5 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "YoungBoss")
        {
            speed = speed / 1.490f;
        }

        if (PointsScript.instance.HelpNumber == 4 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            speed = speed * 0.95f;
        }
        else if (PointsScript.instance.HelpNumber == 4 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "ChildBoss")
        {
            speed = speed * 0.95f;
        }
        else if (PointsScript.instance.HelpNumber == 4 && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene == "YoungBoss")
        {
            speed = speed * 0.95f;
        }

        harakka1.GetComponent<Animator>().SetTrigger("START");
        harakka1.GetComponent<AudioSource>().Play();
    }

}
