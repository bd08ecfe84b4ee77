/*
 * Spawns the player object at this marker's position and animates it in. Start copies skin, sleeve
 * width and age values onto the spawnedPlayer prefab. It then uses
 * PointsScript.instance.HelpNumber to pick what to instantiate: 1, 2 or 3 swap in a matching glove
 * prefab from Resources, tinted green, blue or red, and set the starting hitpoints, while any
 * other value instantiates spawnedPlayer itself. The clone is kept in pallo and raised by
 * moveupanddown, and a later StartSpawn call lowers it back and destroys this marker, so
 * StartSpawn needs Start to have run first. STARTTIVARTTI leaves test mode by reloading the scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SpawnPlayer : MonoBehaviour
{

    /// <summary>
    /// Prefab for the normal player. Its name also picks which glove prefab is loaded when a help
    /// colour is active, and its trail width is the fallback sleeve width for the gloves.
    /// </summary>
    public GameObject spawnedPlayer;

    public int HandColor1to4 = 1;
    /// <summary>
    /// Copied into sounds.age1baby2kid3adult4oldie on whichever prefab ends up being spawned.
    /// </summary>
    public int age1babyJNE;
    public int whatcontrolstouse1to4 = 1;

    //Pelin sisäiset ulkonäöt
    public Sprite[] apparels = new Sprite[6];
    /// <summary>
    /// Indexed by apparelNumber together with apparels, so apparelNumber must be a valid index in
    /// both arrays, 0 to 5 at their default size of 6.
    /// </summary>
    public Material[] materials = new Material[6];
    public int apparelNumber;

    //Arvot edit-mooditestausta varten.
    public float playerScale = 1;
    /// <summary>
    /// These three values are read only by ChangeApparel, which writes them onto the prefab's scale
    /// and its MovementScript.
    /// </summary>
    public float playerSpeed = 4.5f;
    public float playerTurnSpeed = 4.5f;
    /// <summary>
    /// Zero keeps the trail width stored on the prefab, and any other value overrides widthStart on
    /// the prefab that gets spawned.
    /// </summary>
    public float sleevesize;



    /// <summary>
    /// Leaves test mode by calling escape on the current Player's RollBackPositions, then reloads
    /// the active scene so this spawner runs its Start again.
    /// </summary>
    public void STARTTIVARTTI()
    {
        // Stored as -1 so that after the reload moveupanddown skips its one-second pause, which
        // only happens when the stored value is 1.
        PlayerPrefs.SetInt("startanimation", -1);
        PlayerPrefs.Save();

        //Testimoodista takaisin pois.
        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    /// <summary>
    /// The spawned clone, set in Start and moved by both coroutines.
    /// </summary>
    GameObject pallo;

    /// <summary>
    /// Glove prefab loaded from Resources when HelpNumber is 1, 2 or 3, and left null otherwise.
    /// </summary>
    private GameObject hands;

    // Use this for initialization
    void Start()
    {
        //Skinin tiedot.
        spawnedPlayer.GetComponent<RollBackPositions>().wristband = apparels[apparelNumber];
        // Set on the prefab before Instantiate so the clone starts with this skin. The glove
        // branches repeat the sleeve assignment on their own prefab.
        spawnedPlayer.GetComponent<RollBackPositions>().sleeve = materials[apparelNumber];


        // Example: a sleevesize of 0.3 becomes the trail's widthStart, while 0 leaves the width
        // already on the prefab untouched.
        if (sleevesize != 0)
        {
            spawnedPlayer.GetComponent<RollBackPositions>().trailrender.widthStart = sleevesize;
        }

        // Hides the marker's own sprite; the marker itself stays alive until movedownandstart
        // destroys it.
        GetComponent<SpriteRenderer>().enabled = false;

        //Ikä äänten toistamiselle.
        spawnedPlayer.GetComponent<RollBackPositions>().sounds.age1baby2kid3adult4oldie = age1babyJNE;


        //Jos apuväriä ei ole valittu.
        if (PointsScript.instance.HelpNumber != 1 && PointsScript.instance.HelpNumber != 2 && PointsScript.instance.HelpNumber != 3)
        {
            

            // The three boss scenes turn the trail collider off and every other scene turns it on.
            // Each glove branch repeats the same scene check on its own prefab.
            if (SceneManager.GetActiveScene().name == "ChildBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss")
            {
                spawnedPlayer.GetComponent<RollBackPositions>().trailrender.colliderEnabled = false;
            }
            else
            {
                spawnedPlayer.GetComponent<RollBackPositions>().trailrender.colliderEnabled = true;
            }

            //Spawnataan normisti.
            pallo = Instantiate(spawnedPlayer, transform.position, transform.rotation);
        }

        // Each help branch takes the same steps: load the glove matching spawnedPlayer's name,
        // recolour hand and thumb, swap the hand animator and wristband, set the trail collider
        // and sleeve, copy the age, instantiate, then set hitpoints.
        if (PointsScript.instance.HelpNumber == 3)//Jos ollaan punaisessa
        {
            //Vaihdetaan prefabi oikeanlaiseksi.
            if (spawnedPlayer.name.Contains("PivotSenior"))
            {
                hands = Resources.Load("Prefabs/PivotGloveSenior", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotMidAge"))
            {
                hands = Resources.Load("Prefabs/PivotGloveMidAge", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotAdult"))
            {
                hands = Resources.Load("Prefabs/PivotGloveAdult", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotYoungJAHTAUS"))
            {
                hands = Resources.Load("Prefabs/PivotGloveYoungJAHTAUS", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotTeen"))
            {
                hands = Resources.Load("Prefabs/PivotGloveTeen", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotChildJAHTAUS"))
            {
                // PivotChildJAHTAUS is tested before PivotChild because Contains("PivotChild") is
                // also true for a name containing PivotChildJAHTAUS. Swapping the two tests would
                // load the plain child glove for the JAHTAUS variant.
                hands = Resources.Load("Prefabs/PivotGloveChildJAHTAUS", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotChild"))
            {
                hands = Resources.Load("Prefabs/PivotGloveChild", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotBaby"))
            {
                hands = Resources.Load("Prefabs/PivotGloveBaby", typeof(GameObject)) as GameObject;
            }
            //Värjätään ja vaihdetaan animaatio ja ranneke.
            hands.GetComponent<HandCollide>().handi.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f);
            // Hand and thumb get the same pure red, and the animator and wristband below come from
            // the matching red assets.
            hands.GetComponent<HandCollide>().thumb.GetComponent<SpriteRenderer>().color = new Color(1f, 0f, 0f); ;
            hands.GetComponent<HandCollide>().handi.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Brown/Hand_frameBrown", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            hands.GetComponent<RollBackPositions>().wristband = Resources.Load("Sprites/redwristband", typeof(Sprite)) as Sprite;

            if (SceneManager.GetActiveScene().name == "ChildBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss")
            {
                hands.GetComponent<RollBackPositions>().trailrender.colliderEnabled = false;
            }
            else
            {
                hands.GetComponent<RollBackPositions>().trailrender.colliderEnabled = true;
            }
            //Skinien tiedot siirretään.
            hands.GetComponent<RollBackPositions>().sleeve = materials[apparelNumber];
            if (sleevesize == 0)
            {
                // With sleevesize 0 the glove copies whatever width spawnedPlayer already has, so
                // the glove and the normal player keep one trail width.
                hands.GetComponent<RollBackPositions>().trailrender.widthStart = spawnedPlayer.GetComponent<RollBackPositions>().trailrender.widthStart;
            }
            else if (sleevesize != 0)
            {
                hands.GetComponent<RollBackPositions>().trailrender.widthStart = sleevesize;
            }

            hands.GetComponent<RollBackPositions>().sounds.age1baby2kid3adult4oldie = age1babyJNE;
            //Spawnataan hands eikä normaali pallo.
            pallo = Instantiate(hands, transform.position, transform.rotation);
            // Red sets 9999 hitpoints in every scene. Blue and green give lower values, with a
            // further drop in the boss scenes.
            PointsScript.instance.hitpoints = 9999;

        }
        else if (PointsScript.instance.HelpNumber == 2)//Siniset.
        {

            //Sama juttu kuin punasilla.
            if (spawnedPlayer.name.Contains("PivotSenior"))
            {
                hands = Resources.Load("Prefabs/PivotGloveSenior", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotMidAge"))
            {
                hands = Resources.Load("Prefabs/PivotGloveMidAge", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotAdult"))
            {
                hands = Resources.Load("Prefabs/PivotGloveAdult", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotYoungJAHTAUS"))
            {
                hands = Resources.Load("Prefabs/PivotGloveYoungJAHTAUS", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotTeen"))
            {
                hands = Resources.Load("Prefabs/PivotGloveTeen", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotChildJAHTAUS"))
            {
                hands = Resources.Load("Prefabs/PivotGloveChildJAHTAUS", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotChild"))
            {
                hands = Resources.Load("Prefabs/PivotGloveChild", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotBaby"))
            {
                hands = Resources.Load("Prefabs/PivotGloveBaby", typeof(GameObject)) as GameObject;
            }

            hands.GetComponent<HandCollide>().handi.GetComponent<SpriteRenderer>().color = new Color32(0, 139, 255, 255);
            hands.GetComponent<HandCollide>().thumb.GetComponent<SpriteRenderer>().color = new Color32(0, 139, 255, 255);
            hands.GetComponent<HandCollide>().handi.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Brown/Hand_frameBlue", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            hands.GetComponent<RollBackPositions>().wristband = Resources.Load("Sprites/bluewristband", typeof(Sprite)) as Sprite;

            if (SceneManager.GetActiveScene().name == "ChildBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss")
            {
                hands.GetComponent<RollBackPositions>().trailrender.colliderEnabled = false;
            }
            else
            {
                hands.GetComponent<RollBackPositions>().trailrender.colliderEnabled = true;
            }

            hands.GetComponent<RollBackPositions>().sleeve = materials[apparelNumber];
            if (sleevesize == 0)
            {
                hands.GetComponent<RollBackPositions>().trailrender.widthStart = spawnedPlayer.GetComponent<RollBackPositions>().trailrender.widthStart;
            }
            else if (sleevesize != 0)
            {
                hands.GetComponent<RollBackPositions>().trailrender.widthStart = sleevesize;
            }

            hands.GetComponent<RollBackPositions>().sounds.age1baby2kid3adult4oldie = age1babyJNE;

            pallo = Instantiate(hands, transform.position, transform.rotation);
            // Blue starts at 6 hitpoints. The boss check below runs after this assignment and
            // overwrites it with 4 in the three boss scenes.
            PointsScript.instance.hitpoints = 6;

            if (SceneManager.GetActiveScene().name == "ChildBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss")
            {
                PointsScript.instance.hitpoints = 4;
            }
        }
        else if (PointsScript.instance.HelpNumber == 1)
        {
            if (spawnedPlayer.name.Contains("PivotSenior"))
            {
                hands = Resources.Load("Prefabs/PivotGloveSenior", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotMidAge"))
            {
                hands = Resources.Load("Prefabs/PivotGloveMidAge", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotAdult"))
            {
                hands = Resources.Load("Prefabs/PivotGloveAdult", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotYoungJAHTAUS"))
            {
                hands = Resources.Load("Prefabs/PivotGloveYoungJAHTAUS", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotTeen"))
            {
                hands = Resources.Load("Prefabs/PivotGloveTeen", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotChildJAHTAUS"))
            {
                hands = Resources.Load("Prefabs/PivotGloveChildJAHTAUS", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotChild"))
            {
                hands = Resources.Load("Prefabs/PivotGloveChild", typeof(GameObject)) as GameObject;
            }
            else if (spawnedPlayer.name.Contains("PivotBaby"))
            {
                hands = Resources.Load("Prefabs/PivotGloveBaby", typeof(GameObject)) as GameObject;
            }

            hands.GetComponent<HandCollide>().handi.GetComponent<SpriteRenderer>().color = new Color32(0, 172, 0, 255);
            hands.GetComponent<HandCollide>().thumb.GetComponent<SpriteRenderer>().color = new Color32(0, 172, 0, 255);
            hands.GetComponent<HandCollide>().handi.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("Brown/Hand_frameGreen", typeof(RuntimeAnimatorController)) as RuntimeAnimatorController;
            hands.GetComponent<RollBackPositions>().wristband = Resources.Load("Sprites/greenwristband", typeof(Sprite)) as Sprite;

            if (SceneManager.GetActiveScene().name == "ChildBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss")
            {
                hands.GetComponent<RollBackPositions>().trailrender.colliderEnabled = false;
            }
            else
            {
                hands.GetComponent<RollBackPositions>().trailrender.colliderEnabled = true;
            }

            hands.GetComponent<RollBackPositions>().sleeve = materials[apparelNumber];
            if (sleevesize == 0)
            {
                hands.GetComponent<RollBackPositions>().trailrender.widthStart = spawnedPlayer.GetComponent<RollBackPositions>().trailrender.widthStart;
            }
            else if (sleevesize != 0)
            {
                hands.GetComponent<RollBackPositions>().trailrender.widthStart = sleevesize;
            }

            hands.GetComponent<RollBackPositions>().sounds.age1baby2kid3adult4oldie = age1babyJNE;

            pallo = Instantiate(hands, transform.position, transform.rotation);
            // Green starts at 4 hitpoints, or 2 in the boss scenes, the lowest of the three help
            // colours.
            PointsScript.instance.hitpoints = 4;

            if (SceneManager.GetActiveScene().name == "ChildBoss" || SceneManager.GetActiveScene().name == "OldBoss" || SceneManager.GetActiveScene().name == "YoungBoss")
            {
                PointsScript.instance.hitpoints = 2;
            }
        }

        //Pelaajan spawnauksen nousuanimaatio.
        StartCoroutine(moveupanddown(pallo));

    }


    /// <summary>
    /// Raises x by ten steps of 0.1, one unit in total. Each 0.001-second wait is shorter than a
    /// normal frame, so in practice one step runs per frame.
    /// </summary>
    IEnumerator moveupanddown(GameObject x)
    {
        int i = 10;

        // Only a stored value of 1 adds the one-second pause before rising. A value of -1 from
        // STARTTIVARTTI, or a missing key, which GetInt reads as 0, starts the rise at once.
        if (PlayerPrefs.GetInt("startanimation") == 1)
        {
            yield return new WaitForSeconds(1);
        }

        while (i > 0)
        {
            yield return new WaitForSeconds(0.001f);
            x.transform.Translate(Vector3.up * 0.1f);
            i--;
        }
    }

    /// <summary>
    /// Lowers pallo by twenty steps of 0.05, again one unit in total, which cancels the rise from
    /// moveupanddown. It then destroys this marker.
    /// </summary>
    IEnumerator movedownandstart()
    {

        GetComponent<SpriteRenderer>().enabled = false;


        int i = 20;
        while (i > 0)
        {
            yield return new WaitForSeconds(0.01f);
            pallo.transform.Translate(Vector3.up * -0.05f);
            i--;
        }

        Destroy(gameObject);

    }

    /// <summary>
    /// Public trigger for the descent. It relies on Start having already assigned pallo.
    /// </summary>
    public void StartSpawn()
    {

        StartCoroutine(movedownandstart());

    }

    /// <summary>
    /// Applies the inspector test values to the spawnedPlayer prefab: the skin chosen by
    /// apparelNumber, a uniform scale, and the MovementScript speed and turnspeed.
    /// </summary>
    void ChangeApparel()
    {
        spawnedPlayer.GetComponent<RollBackPositions>().wristband = apparels[apparelNumber];
        spawnedPlayer.GetComponent<RollBackPositions>().sleeve = materials[apparelNumber];
        spawnedPlayer.transform.localScale = new Vector3(playerScale, playerScale, playerScale);
        spawnedPlayer.GetComponent<MovementScript>().speed = playerSpeed;
        spawnedPlayer.GetComponent<MovementScript>().turnspeed = playerTurnSpeed;
    }

}
