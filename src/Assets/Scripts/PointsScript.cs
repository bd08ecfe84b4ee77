/*
 * Runs a level's collectible count, pause screen, ordered-target hints, end screenshot and exit to
 * level select, and exposes itself through the static instance set in Awake. Collectibles go
 * through addPoints and removePoints into a "points/neededPoints" label, and Update plays a
 * success sound once when the count reaches the goal. Ordered help works as a chain: HelpMe
 * numbers the objects in numeroitavat and sets nextKerattava, ColoriChange puts a pointer on that
 * object, and LaskeUudet advances nextLaskuri, marks hit slots and places the next pointer.
 * Pausing is a request flag, pauseta, that Update turns into GoToMenu with time scale 0, or into
 * GoBackToGame when already paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class PointsScript : MonoBehaviour
{
    /// <summary>
    /// Public and not read or written by any method in this class.
    /// </summary>
    public int availableGloves;


    public GameObject numero;
    /// <summary>
    /// Ordered list of objects the hints number and point at. An object may appear more than once,
    /// and HelpMe then gives it up to three labels. HelpMe can also shorten this array.
    /// </summary>
    public GameObject[] numeroitavat;
    /// <summary>
    /// Object that currently carries the pointer. It is null when the list is used up, and
    /// ColoriChange then only clears pointers.
    /// </summary>
    public GameObject nextKerattava;
    /// <summary>
    /// Position in numeroitavat reached so far. Only LaskeUudet moves it, by one per call.
    /// </summary>
    public int nextLaskuri;
    /// <summary>
    /// Reset to 3 in Awake and forced to 1 by SmoothieWaitAndDie. Other code reads it.
    /// </summary>
    public int hitpoints = 3;
    public bool letmebuy;
    public GameObject osoitin;
    /// <summary>
    /// Set in Awake. A later Awake on another PointsScript replaces it.
    /// </summary>
    public static PointsScript instance;
    /// <summary>
    /// Collected count. It changes only through addPoints and removePoints, so the label text stays
    /// in step with it.
    /// </summary>
    private int points;
    /// <summary>
    /// Stays true until the success sound has been handled once, so Update does not repeat it on
    /// every frame that points equals neededPoints.
    /// </summary>
    private bool breaking = true;
    /// <summary>
    /// Goal count. Zero means the level has no collectibles: no success sound plays, and the camera
    /// animator's Collectibles flag is set false on resume.
    /// </summary>
    public int neededPoints;
    public Image collectibleindicator;
    public Text collectibleamount;
    /// <summary>
    /// Time scale restored when leaving the pause screen and when exiting to the menu.
    /// </summary>
    public float timetime = 1f;
    /// <summary>
    /// True while the pause screen is up. It is set in Update, when time scale goes to 0, and
    /// cleared in GoBackToGame.
    /// </summary>
    public bool Paused;
    /// <summary>
    /// Set by makePreparations when any object tagged Collectible exists. It decides whether
    /// pointsfadein shows or hides the indicator.
    /// </summary>
    private bool collectiblesarehere;
    public GameObject PauseImage;
    public GameObject eventsystemi;
    public GameObject ready;
    public GameObject grabit;
    GameObject Playeri;
    Animator AnimaattoriOfCamera;
    /// <summary>
    /// Set by SmoothieWaitAndDie and cleared by each pointsfadein. Others read it through
    /// DoIShowBubble.
    /// </summary>
    bool FruitBubbleShow;





    public bool GloveHelpOn;
    public bool HelpIsOn;
    /// <summary>
    /// Loaded from the "powerupnumber" pref. In HelpMe, 5 keeps at most four numbered targets and 4
    /// keeps at most two.
    /// </summary>
    public int HelpNumber;

    /// <summary>
    /// Pause or resume request. Update consumes it on the next frame that the conditions allow.
    /// </summary>
    public bool pauseta;
    public GameObject nappi1;
    public GameObject nappi2;
    public GameObject nappi3;
    public GameObject nappi4;
    public GameObject nappi5;
    public GameObject stamina;
    public GameObject coins;
    public GameObject menustamina;
    public GameObject menucoins;
    public GameObject store;
    public Texture2D texture;
    /// <summary>
    /// Set by TakeShot. NextSceneGo then disables the NextButton.
    /// </summary>
    public bool loppubool;
    /// <summary>
    /// Boss mover speed saved while paused, restored by GoBackToGame.
    /// </summary>
    private float speedmuuttuja;
    public float juumTaltio;
    public bool saajakaa;
    public bool GloveHelpTarjous = true;
    public bool StrategyHelpTarjous = true;

    /// <summary>
    /// Runs before any Start, so the prefabs and HelpNumber that HelpMe needs are ready first.
    /// </summary>
    void Awake()
    {
        hitpoints = 3;

        store = GameObject.FindGameObjectWithTag("PicStorage");
        // Unity treats this as a request, and platform vsync settings can override it.
        Application.targetFrameRate = 30;
        instance = this;



        // Pointer prefab that ColoriChange clones onto the current target.
        osoitin = Resources.Load("Prefabs/osoitin", typeof(GameObject)) as GameObject;


        // Label prefab that HelpMe clones once per numbered target, and again for the separating
        // dots.
        numero = Resources.Load("Prefabs/OrderNumber", typeof(GameObject)) as GameObject;


        GameObject uki = GameObject.Find("ClearText");
        // Requires an object named ClearText in the scene. Find returns null otherwise, and
        // AddComponent would throw.
        uki.AddComponent<Shadow>();


        // First run only: writes a default of 0, so the read below always has a stored value.
        if (!PlayerPrefs.HasKey("powerupnumber"))
        {
            PlayerPrefs.SetInt("powerupnumber", 0);
            PlayerPrefs.Save();
        }


        HelpNumber = PlayerPrefs.GetInt("powerupnumber");


        gameObject.AddComponent<HideCorner>();


        // A new count starts at 0 for each loaded instance, whatever the inspector held.
        points = 0;

    }



    /// <summary>
    /// Only records a request. Update performs the actual pause, and only when the player's
    /// RollBackPositions.pausetusok is true at both moments.
    /// </summary>
    public void PauseGame()
    {

        if (Paused == false)
        {
            if (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().pausetusok == true)
            {
                pauseta = true;


            }

        }



    }

    #region VäriHomma

    /// <summary>
    /// Places one pointer on nextKerattava, parented to it so it follows the object. Listed name
    /// and scene pairs use a named helper object's position instead, such as Apuri for DoorOpen in
    /// Party3. Objects with no CollectScript below them, and RopeThing, get the pointer at their
    /// own position. All other objects get it at their first child and parented to that child.
    /// Branch order matters: RopeThing has a CollectScript, so it only reaches its own branch
    /// because the no-CollectScript test comes first.
    /// </summary>
    public void ColoriChange()
    {


        if (nextKerattava)
        {
            if (nextKerattava.name == "DoorOpen" && SceneManager.GetActiveScene().name == "Party3")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("Apuri").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.name == "DoorOpen" && SceneManager.GetActiveScene().name == "Holidays3")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("Apuri").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.name == "DoorOpen" && SceneManager.GetActiveScene().name == "Eldercare1")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("Apuri").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.name == "Adult35_drawer" && SceneManager.GetActiveScene().name == "Work2")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("VetoKahva").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.name == "Adult35_drawer" && SceneManager.GetActiveScene().name == "Holidays3")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("VetoKahva").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.name == "Adult35_drawer (3)" && SceneManager.GetActiveScene().name == "Holidays3")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("VetoKahva2").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.name == "ChairBack" && SceneManager.GetActiveScene().name == "Work2")
            {
                GameObject go;
                go = Instantiate(osoitin, GameObject.Find("Handle").transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (!nextKerattava.GetComponentInChildren<CollectScript>())
            {
                GameObject go;
                go = Instantiate(osoitin, nextKerattava.transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }
            else if (nextKerattava.GetComponentInChildren<CollectScript>() && nextKerattava.name == "RopeThing")
            {
                GameObject go;
                go = Instantiate(osoitin, nextKerattava.transform.position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform);
            }


            else
            {
                GameObject go;
                // Assumes at least one child. GetChild(0) throws on a childless object that has a
                // CollectScript only on itself.
                go = Instantiate(osoitin, nextKerattava.transform.GetChild(0).position, Quaternion.identity);
                go.transform.SetParent(nextKerattava.transform.GetChild(0).transform);
            }

        }

        else
        {
            // With no next target, only the existing pointers are removed.
            IndicatorErase();
        }


    }

    #endregion

    /// <summary>
    /// Destroys every object tagged tahtain. The array is fetched again on each pass, but Destroy
    /// takes effect only at frame end, so the length and order stay the same through the loop.
    /// </summary>
    public void IndicatorErase()
    {



        if (GameObject.FindGameObjectWithTag("tahtain"))
        {
            for (int i = 0; i < GameObject.FindGameObjectsWithTag("tahtain").Length; i++)
            {
                Destroy(GameObject.FindGameObjectsWithTag("tahtain")[i]);

            }
        }
    }

    /// <summary>
    /// Moves the chain on by one. It clears pointers, increments nextLaskuri, updates the hit
    /// markers on the entry two places behind the new index, then chooses the next target and
    /// places its pointer through ColoriChange.
    /// </summary>
    public void LaskeUudet()
    {
        IndicatorErase();
        nextLaskuri++;

        if (nextLaskuri >= 2)
        {
            // Example: when nextLaskuri goes from 2 to 3, numeroitavat[1] is examined. Entries can
            // be null after HelpMe pads the array, hence the null check.
            GameObject temp = numeroitavat[nextLaskuri - 2];

            if (temp != null)
            {

                // Slots are marked -99 in order of hits. The first hit marks pariorderi. A second
                // hit marks pariorderi2, but only once pariorderi is already -99. A third hit
                // marks pariorderi3, but only once both earlier slots are -99. maximisohimiset is
                // how many times HelpMe numbered this object.
                if (temp.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && temp.GetComponent<OrderNumSohittu>().maximisohimiset == 1)
                {
                    temp.GetComponent<OrderNumberSkripti>().pariorderi = -99;

                }
                if (temp.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && temp.GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                {
                    temp.GetComponent<OrderNumberSkripti>().pariorderi = -99;
                }
                else if (temp.GetComponent<OrderNumberSkripti>().pariorderi == -99 && temp.GetComponent<OrderNumSohittu>().sohimiskerrat == 2 && temp.GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                {
                    temp.GetComponent<OrderNumberSkripti>().pariorderi2 = -99;
                }


                if (temp.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && temp.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                {
                    temp.GetComponent<OrderNumberSkripti>().pariorderi = -99;

                }
                else if (temp.GetComponent<OrderNumberSkripti>().pariorderi == -99 && temp.GetComponent<OrderNumSohittu>().sohimiskerrat == 2 && temp.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                {
                    temp.GetComponent<OrderNumberSkripti>().pariorderi2 = -99;
                }
                else if (temp.GetComponent<OrderNumberSkripti>().pariorderi == -99 && temp.GetComponent<OrderNumberSkripti>().pariorderi2 == -99 && temp.GetComponent<OrderNumSohittu>().sohimiskerrat == 3 && temp.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                {
                    temp.GetComponent<OrderNumberSkripti>().pariorderi3 = -99;
                }
            }
        }

        // Past the end of the list, the target becomes null, and ColoriChange then removes
        // pointers without placing one.
        if (nextLaskuri < numeroitavat.Length)
        {
            nextKerattava = numeroitavat[nextLaskuri];
        }
        else
        {
            nextKerattava = null;
        }
        ColoriChange();
    }


    #region auttamistavat

    /// <summary>
    /// Removes the numbered labels and the dots tagged Apunumero. Second-occurrence dots are
    /// untagged, but they are children of a tagged label, so they go with it. Destroy is deferred,
    /// so the re-fetched array keeps its length.
    /// </summary>
    public void RemoveNumerot()
    {
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("Apunumero").Length; i++)
        {
            Destroy(GameObject.FindGameObjectsWithTag("Apunumero")[i]);

        }

    }


    /// <summary>
    /// Coroutine. The first call waits half a second before marking help as on, and later calls
    /// skip that wait.
    /// </summary>
    public IEnumerator HelpMe()
    {
        if (HelpIsOn == false)
        {


            yield return new WaitForSeconds(.5f);
            HelpIsOn = true;
        }
        // Keeps the first min(4, count) entries. Example: with 6 targets, temp has 4 slots and
        // only i = 0..3 pass the temp.Length - i test. An empty list still gets one null slot.
        if (HelpNumber == 5)
        {
            GameObject[] temp;
            if (numeroitavat.Length > 3)
            {
                temp = new GameObject[4];
            }

            else if (numeroitavat.Length > 2)
            {
                temp = new GameObject[3];
            }

            else if (numeroitavat.Length > 1)
            {
                temp = new GameObject[2];
            }

            else
            {
                temp = new GameObject[1];
            }
            for (int i = 0; i < numeroitavat.Length; i++)
            {
                if (temp.Length - i > 0)
                {
                    temp[i] = numeroitavat[i];
                }
            }
            numeroitavat = temp;
        }

        // Same trimming, capped at two entries. Example: with 3 targets, the first 2 are kept.
        if (HelpNumber == 4)
        {
            GameObject[] temp;
            if (numeroitavat.Length > 1)
            {
                temp = new GameObject[2];
            }
            else
            {
                temp = new GameObject[1];
            }
            for (int i = 0; i < numeroitavat.Length; i++)
            {
                if (temp.Length - i > 0)
                {
                    temp[i] = numeroitavat[i];
                }
            }
            numeroitavat = temp;
        }

        if (numeroitavat.Length > 0)
        {
            // Holds the new labels so they can be faded in together after the loop.
            GameObject[] tallennettavat = new GameObject[numeroitavat.Length];
            for (int i = 0; i < numeroitavat.Length; i++)
            {
                // The order index is stored only when the component is first added, so a repeated
                // object keeps its first index in pariorderi.
                if (!numeroitavat[i].GetComponent<OrderNumberSkripti>())
                {
                    numeroitavat[i].AddComponent<OrderNumberSkripti>();
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().pariorderi = i;
                }


                GameObject apuri = Instantiate(numero, numeroitavat[i].transform.position, Quaternion.identity);
                // Starts fully transparent. numeronakyviin raises the alpha later.
                apuri.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                apuri.transform.rotation = new Quaternion(0, 0, 0, 0);
                apuri.transform.SetParent(numeroitavat[i].transform);


                // Per-object and per-scene offsets move the label onto a visible spot, using the
                // same helper objects as ColoriChange.
                if (numeroitavat[i].name == "trashcan")
                    apuri.transform.position = new Vector3(numeroitavat[i].transform.position.x, numeroitavat[i].transform.position.y - .2f, numeroitavat[i].transform.position.z);
                if (numeroitavat[i].name == "knife_holder")
                    if (SceneManager.GetActiveScene().name == "Party2")
                        apuri.transform.position = new Vector3(numeroitavat[i].transform.position.x, numeroitavat[i].transform.position.y - .45f, numeroitavat[i].transform.position.z);

                if (numeroitavat[i].name == "DoorOpen")
                {
                    if (SceneManager.GetActiveScene().name == "Party3")
                    {
                        apuri.transform.position = GameObject.Find("Apuri").transform.position;
                    }
                }
                if (numeroitavat[i].name == "DoorOpen")
                {
                    if (SceneManager.GetActiveScene().name == "Eldercare1")
                    {

                        apuri.transform.position = GameObject.Find("Apuri").transform.position;
                    }
                }
                if (numeroitavat[i].name == "DoorOpen")
                {
                    if (SceneManager.GetActiveScene().name == "Holidays3")
                    {
                        apuri.transform.position = GameObject.Find("Apuri").transform.position;
                    }
                }
                if (numeroitavat[i].name == "Adult35_drawer")
                {
                    if (SceneManager.GetActiveScene().name == "Work2")
                    {
                        apuri.transform.position = GameObject.Find("VetoKahva").transform.position;
                    }
                }
                if (numeroitavat[i].name == "Adult35_drawer")
                {
                    if (SceneManager.GetActiveScene().name == "Holidays3")
                    {
                        apuri.transform.position = GameObject.Find("VetoKahva").transform.position;
                    }
                }
                if (numeroitavat[i].name == "Adult35_drawer (3)")
                {
                    if (SceneManager.GetActiveScene().name == "Holidays3")
                    {
                        apuri.transform.position = GameObject.Find("VetoKahva2").transform.position;
                    }
                }
                if (numeroitavat[i].name == "ChairBack")
                {
                    if (SceneManager.GetActiveScene().name == "Work2")
                    {
                        apuri.transform.position = GameObject.Find("Handle").transform.position;
                    }
                }

                // Sprite is picked by 1-based position. Example: i = 0 loads
                // "Sprites/HelpNumbers/1".
                apuri.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/HelpNumbers/" + (i + 1), typeof(Sprite)) as Sprite;
                apuri.name = "tekstixyz";
                apuri.tag = "Apunumero";

                // The first time an object is seen, it gets a hit counter with a maximum of 1.
                // Repeats go to the branches below and raise the maximum.
                if (!numeroitavat[i].GetComponent<OrderNumSohittu>())
                {
                    numeroitavat[i].AddComponent<OrderNumSohittu>();
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().monestikoMax = 1;
                    numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset = 1;

                }
                else if (numeroitavat[i].GetComponent<OrderNumSohittu>() && numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset == 1)
                {
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().pariorderi2 = i;
                    numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset += 1;
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().monestikoMax = numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset;
                    GameObject HelpValue = numeroitavat[i].transform.Find("tekstixyz").gameObject;
                    GameObject HelpDot = Instantiate(numero, HelpValue.transform.position, Quaternion.identity);
                    apuri.transform.position = new Vector2(apuri.transform.position.x + .3f, apuri.transform.position.y);
                    HelpValue.transform.position = new Vector2(HelpValue.transform.position.x - .25f, HelpValue.transform.position.y);
                    apuri.name = "XXX1";
                    HelpValue.name = "XXX0";
                    HelpDot.transform.parent = HelpValue.transform;
                    HelpDot.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/HelpNumbers/pilkku", typeof(Sprite)) as Sprite;

                }
                else if (numeroitavat[i].GetComponent<OrderNumSohittu>() && numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                {
                    GameObject HelpValue = numeroitavat[i].transform.Find("XXX0").gameObject;
                    GameObject HelpValue2 = numeroitavat[i].transform.Find("XXX1").gameObject;
                    GameObject HelpDot = Instantiate(numero, apuri.transform.position, Quaternion.identity);
                    HelpValue.transform.position = new Vector3(HelpValue.transform.position.x - .25f, HelpValue.transform.position.y, HelpValue.transform.position.z);
                    HelpValue2.transform.position = new Vector3(HelpValue2.transform.position.x - .25f, HelpValue2.transform.position.y, HelpValue2.transform.position.z);
                    apuri.transform.position = new Vector3(apuri.transform.position.x + .65f, apuri.transform.position.y, apuri.transform.position.z);
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().pariorderi3 = i;
                    numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset += 1;
                    numeroitavat[i].GetComponent<OrderNumberSkripti>().monestikoMax = numeroitavat[i].GetComponent<OrderNumSohittu>().maximisohimiset;
                    HelpDot.transform.position = new Vector3(numeroitavat[i].transform.position.x + .25f, numeroitavat[i].transform.position.y, numeroitavat[i].transform.position.z);
                    HelpDot.transform.parent = numeroitavat[i].transform;
                    HelpDot.tag = "Apunumero";
                    HelpDot.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/HelpNumbers/pilkku", typeof(Sprite)) as Sprite;

                }




                tallennettavat[i] = apuri;

            }









            // The pointer chain restarts from the first numbered object. nextLaskuri is not reset
            // here.
            nextKerattava = numeroitavat[0];



            // Each label fades in on its own coroutine, so they appear in parallel.
            for (int i = 0; i < tallennettavat.Length; i++)
            {
                StartCoroutine(numeronakyviin(tallennettavat[i]));
            }
        }

        else
        {
            // Nothing to number, so help is switched back off.
            HelpIsOn = false;
        }

    }
    #endregion





    /// <summary>
    /// Raises the alpha by 0.07 about every 0.01 seconds until it reaches 0.8. From 0 that takes 12
    /// steps and ends at 0.84. It stops early if the label is destroyed. WaitForSeconds uses scaled
    /// time, so the fade halts while the game is paused.
    /// </summary>
    private IEnumerator numeronakyviin(GameObject taa)
    {

        while (taa && taa.GetComponent<SpriteRenderer>().color.a < .8f)
        {
            yield return new WaitForSeconds(.01f);
            if (taa)
            {
                taa.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, taa.GetComponent<SpriteRenderer>().color.a + .07f);
            }


        }








    }






    /// <summary>
    /// Resolves scene objects and localized start sprites after every Awake has run. Readytexts
    /// with GrabIt and Ready children must exist, or Find returns null and the next access throws.
    /// </summary>
    void Start()
    {
        if (GameObject.Find("HText"))
        {
            GameObject.Find("HText").GetComponent<Text>().resizeTextForBestFit = true;
            GameObject.Find("HText").GetComponent<Text>().resizeTextMinSize = 35;
            GameObject.Find("HText").GetComponent<Text>().resizeTextMaxSize = 55;
        }
        grabit = GameObject.Find("Readytexts").transform.Find("GrabIt").gameObject;
        ready = GameObject.Find("Readytexts").transform.Find("Ready").gameObject;

        // Language 2, 3 and 4 swap the sprites. The listed scenes use the left_right variant of
        // the ready sprite. Any other language value keeps the sprites already assigned.
        if (PlayerPrefs.GetInt("Language") == 2)
        {
            grabit.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/grab_it_simpli_chinese", typeof(Sprite)) as Sprite;


            if (SceneManager.GetActiveScene().name == "Rattaissa1" || SceneManager.GetActiveScene().name == "Rattaissa3" || SceneManager.GetActiveScene().name == "AtticChild" || SceneManager.GetActiveScene().name == "Huvipuisto2" || SceneManager.GetActiveScene().name == "School3" || SceneManager.GetActiveScene().name == "Cinema1" || SceneManager.GetActiveScene().name == "Cinema2" || SceneManager.GetActiveScene().name == "Party1" || SceneManager.GetActiveScene().name == "Party3" || SceneManager.GetActiveScene().name == "Work3" || SceneManager.GetActiveScene().name == "Holidays1" || SceneManager.GetActiveScene().name == "Holidays3" || SceneManager.GetActiveScene().name == "Eldercare2")
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_left_right_simpli_chinese", typeof(Sprite)) as Sprite;
            }

            else
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_simpli_chinese", typeof(Sprite)) as Sprite;
            }


        }

        else if (PlayerPrefs.GetInt("Language") == 3)
        {
            grabit.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/grab_it_simpli_chinese", typeof(Sprite)) as Sprite;


            if (SceneManager.GetActiveScene().name == "Rattaissa1" || SceneManager.GetActiveScene().name == "Rattaissa3" || SceneManager.GetActiveScene().name == "AtticChild" || SceneManager.GetActiveScene().name == "Huvipuisto2" || SceneManager.GetActiveScene().name == "School3" || SceneManager.GetActiveScene().name == "Cinema1" || SceneManager.GetActiveScene().name == "Cinema2" || SceneManager.GetActiveScene().name == "Party1" || SceneManager.GetActiveScene().name == "Party3" || SceneManager.GetActiveScene().name == "Work3" || SceneManager.GetActiveScene().name == "Holidays1" || SceneManager.GetActiveScene().name == "Holidays3" || SceneManager.GetActiveScene().name == "Eldercare2")
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_left_right_traditional", typeof(Sprite)) as Sprite;
            }

            else
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_traditional", typeof(Sprite)) as Sprite;
            }


        }

        else if (PlayerPrefs.GetInt("Language") == 4)
        {
            grabit.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/grab_it_japanese", typeof(Sprite)) as Sprite;


            if (SceneManager.GetActiveScene().name == "Rattaissa1" || SceneManager.GetActiveScene().name == "Rattaissa3" || SceneManager.GetActiveScene().name == "AtticChild" || SceneManager.GetActiveScene().name == "Huvipuisto2" || SceneManager.GetActiveScene().name == "School3" || SceneManager.GetActiveScene().name == "Cinema1" || SceneManager.GetActiveScene().name == "Cinema2" || SceneManager.GetActiveScene().name == "Party1" || SceneManager.GetActiveScene().name == "Party3" || SceneManager.GetActiveScene().name == "Work3" || SceneManager.GetActiveScene().name == "Holidays1" || SceneManager.GetActiveScene().name == "Holidays3" || SceneManager.GetActiveScene().name == "Eldercare2")
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_left_right_japanese", typeof(Sprite)) as Sprite;
            }

            else
            {
                ready.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/ready_japanese", typeof(Sprite)) as Sprite;
            }


        }


        // Cached here and also in Update, because a missing main camera animator is retried every
        // frame.
        if (AnimaattoriOfCamera == null)
        {
            AnimaattoriOfCamera = Camera.main.GetComponentInChildren<Animator>();
        }



    }








    /// <summary>
    /// Shows the collectible indicator, copies the sprite of the first Collectible-tagged object
    /// onto it, then fades the counter in.
    /// </summary>
    public void makePreparations()
    {
        collectibleindicator.gameObject.SetActive(true);

        if (GameObject.FindGameObjectWithTag("Collectible"))
        {
            collectiblesarehere = true;
            collectibleindicator.sprite = GameObject.FindGameObjectWithTag("Collectible").GetComponent<SpriteRenderer>().sprite;
        }

        StartCoroutine(pointsfadein());
    }



    /// <summary>
    /// Fades the indicator and count in over 11 steps, i = 0..10, each 0.02 seconds apart, with
    /// alpha i * 0.08 up to 0.8. It ends at exactly 0.8. It also clears FruitBubbleShow, so each
    /// resume starts without the bubble.
    /// </summary>
    IEnumerator pointsfadein()
    {
        FruitBubbleShow = false;
        if (collectiblesarehere)
        {




            collectibleindicator.gameObject.SetActive(true);
            collectibleindicator.color = new Color(1, 1, 1, 0);
            collectibleamount.color = new Color(0, 0, 0, 0);

            collectibleindicator.sprite = collectibleindicator.sprite;
        }

        else
        {
            collectibleindicator.gameObject.SetActive(false);
        }


        // Label reads collected over needed. Example: 2 of 5 shows "2/5".
        collectibleamount.text = (points + "/" + neededPoints);


        for (int i = 0; i <= 10; i++)
        {
            yield return new WaitForSeconds(.02f);
            collectibleindicator.color = new Color(1, 1, 1, i * .08f);
            collectibleamount.color = new Color(0, 0, 0, i * .08f);
        }

        collectibleindicator.color = new Color(1, 1, 1, .8f);
        collectibleamount.color = new Color(0, 0, 0, .8f);
    }






    /// <summary>
    /// Resets the MoreStaminaAd pref, locks the NextButton once a screenshot was requested, and
    /// hands control to the player's HandCollide.AllowContinue.
    /// </summary>
    public void NextSceneGo()
    {
        PlayerPrefs.SetInt("MoreStaminaAd", 0);
        PlayerPrefs.Save();

        if (loppubool == true)
        {
            GameObject.Find("NextButton").GetComponent<Button>().interactable = false;

        }



        if (Playeri == null)
        {
            Playeri = GameObject.FindGameObjectWithTag("Player");
        }
        Playeri.GetComponent<HandCollide>().AllowContinue();
    }

    /// <summary>
    /// Adds a Screenshotti overlay under Canvas and moves its ScreenshotLogo child out to Canvas
    /// level, 55 left and 15 down from RIGHT. It then waits 0.35 seconds and to end of frame, so
    /// the logo is drawn before the screen is read.
    /// </summary>
    private IEnumerator takeit()
    {
        GameObject go = Instantiate(Resources.Load("Prefabs/Screenshotti", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
        go.name = "Screenshotti";
        GameObject go1 = go.transform.Find("ScreenshotLogo").gameObject;
        go1.transform.SetParent(go.transform.parent);
        go1.transform.localPosition = new Vector3(GameObject.Find("RIGHT").transform.localPosition.x - 55, GameObject.Find("RIGHT").transform.localPosition.y - 15);
        yield return new WaitForSeconds(.35f);
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;
        // RGB24 with no mipmaps, sized to the full screen. Apply uploads the read pixels so the
        // sprite shows them.
        texture = new Texture2D(width, height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        go.GetComponent<Image>().SetNativeSize();
        // Pivot at the bottom-left corner. SetNativeSize after this resizes the image to the full
        // capture resolution.
        go.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0, 0));
        go.GetComponent<Image>().SetNativeSize();

    }

    /// <summary>
    /// Marks the level as ending. The capture only starts when Login.FB reports being logged in, so
    /// texture can stay null.
    /// </summary>
    public void TakeShot()
    {
        loppubool = true;


        if (Login.FB.IsLoggedIn)
        {
            StartCoroutine(takeit());
        }




    }
    /// <summary>
    /// Returns null until takeit has finished at least once.
    /// </summary>
    public Texture2D giveTexture()
    {
        return texture;
    }





    void Update()
    {
        // Lazy lookups. The Player lookup result is used without a null check just below.
        if (AnimaattoriOfCamera == null)
        {
            AnimaattoriOfCamera = Camera.main.GetComponentInChildren<Animator>();
        }

        if (Playeri == null)
        {
            Playeri = GameObject.FindGameObjectWithTag("Player");
        }



        // A pause starts only when a request is pending, the player allows pausing, the game is
        // not already paused, no death rollback is running and the pause image is hidden.
        // GoBackToGame hides that image last, so a new pause cannot begin while the resume is
        // still running.
        if (pauseta == true && Playeri.GetComponent<RollBackPositions>().pausetusok == true && !Paused && !Playeri.GetComponent<RollBackPositions>().deathrollingback && !PauseImage.activeSelf)
        {
            GameObject.Find("Ads").GetComponent<Ads>().Unhide();
            // The request is cleared before the comic check. If a Sarjis object is showing, the
            // request is consumed and no pause happens.
            pauseta = false;
            HideButtonsPause();


            if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().showing == false)
            {
                // At most the first two tutorial cards are deactivated.
                GameObject[] tut = GameObject.FindGameObjectsWithTag("TutorialCard");
                if (tut.Length > 0)
                {
                    tut[0].SetActive(false);
                    if (tut.Length > 1)
                    {
                        tut[1].SetActive(false);
                    }


                }


                // Boss levels save the HeavyBallero speed in speedmuuttuja and stop it.
                // GoBackToGame puts the saved speed back.
                if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
                {
                    speedmuuttuja = GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed;
                    GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0;
                }

                SoundScript.instance.MusicFade();
                Paused = true;
                // Time scale 0 freezes scaled-time coroutines, such as numeronakyviin and any
                // WaitForSeconds, until resume or exit restores timetime.
                Time.timeScale = 0;
                StartCoroutine(GoToMenu());
            }

            else if (!GameObject.Find("Sarjis"))
            {

                GameObject[] tutorialit = GameObject.FindGameObjectsWithTag("TutorialCard");
                if (tutorialit.Length > 0)
                {
                    tutorialit[0].SetActive(false);
                    if (tutorialit.Length > 1)
                    {
                        tutorialit[1].SetActive(false);
                    }
                }



                if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
                {
                    speedmuuttuja = GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed;
                    GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0;
                }



                SoundScript.instance.MusicFade();
                Paused = true;
                Time.timeScale = 0;
                StartCoroutine(GoToMenu());
                Resources.UnloadUnusedAssets();
            }

        }
        else if (Paused && pauseta == true)
        {

            pauseta = false;

            StartCoroutine(GoBackToGame());



        }





        // Runs every frame. breaking limits it to one pass, and the sound is skipped when the goal
        // is 0 or the scene is Mummola1Part2.
        if (points == neededPoints)
        {
            if (breaking)
            {
                if (neededPoints != 0)
                    if (SceneManager.GetActiveScene().name != "Mummola1Part2")
                        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().sounds.PlaySuccessSound();
                breaking = false;
            }


        }

    }




    /// <summary>
    /// Exit from the pause screen. The ExitButton component is disabled so a second press cannot
    /// start another exit.
    /// </summary>
    public void StartGoToMenu()
    {

        StartCoroutine(GoToMainMenu());
        if (GameObject.Find("ExitButton"))
        {
            GameObject.Find("ExitButton").GetComponent<Button>().enabled = false;
        }

    }

    public void StartGoBack()
    {
        StartCoroutine(GoBackToGame());
    }


    /// <summary>
    /// Leaves the level. It hides ads and pause buttons, plays the close animations if the player
    /// cannot continue, and restores time scale. It waits 0.76 seconds and sets the startanimation
    /// pref, then loads the level-select scene that matches the player's nameofscene and destroys
    /// the objects that carry over.
    /// </summary>
    IEnumerator GoToMainMenu()
    {

        GameObject.Find("Ads").GetComponent<Ads>().Hide();
        nappi1.SetActive(false);
        nappi2.SetActive(false);
        nappi3.SetActive(false);
        nappi4.SetActive(false);
        nappi5.SetActive(false);

        if (!Playeri.GetComponent<HandCollide>().canIContinue)
        {
            GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("godo");
            GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("MITENSYDAMETTOIMII");
            Playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().SetTrigger("PageEnd");
        }

        Playeri.GetComponent<RollBackPositions>().movement.SetVelocityZero();

        // Must come before the wait: at time scale 0 the 0.76-second WaitForSeconds would never
        // finish.
        Time.timeScale = timetime;
        Playeri.GetComponent<RollBackPositions>().StopAllCoroutines();
        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();





        PauseImage.GetComponent<Animator>().SetTrigger("GoToMenu");



        yield return new WaitForSeconds(.76f);
        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();

       


        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();

        // Each group of level names maps to one select scene. Example: School2 loads Levels20-25.
        // Unlisted names fall back to Levels1-6.
        if (Playeri.GetComponent<HandCollide>().nameofscene == "Baby1" || Playeri.GetComponent<HandCollide>().nameofscene == "Baby2" || Playeri.GetComponent<HandCollide>().nameofscene == "Baby3" || Playeri.GetComponent<HandCollide>().nameofscene == "Olohuone1" || Playeri.GetComponent<HandCollide>().nameofscene == "Olohuone2" || Playeri.GetComponent<HandCollide>().nameofscene == "Olohuone3")
        {
            SceneManager.LoadScene("Levels1-6");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Rattaissa1" || Playeri.GetComponent<HandCollide>().nameofscene == "Rattaissa2" || Playeri.GetComponent<HandCollide>().nameofscene == "Rattaissa3" || Playeri.GetComponent<HandCollide>().nameofscene == "Mummola1Part2" || Playeri.GetComponent<HandCollide>().nameofscene == "Mummola1Part1" || Playeri.GetComponent<HandCollide>().nameofscene == "AtticChild" || Playeri.GetComponent<HandCollide>().nameofscene == "MummolaNavetta")
        {
            SceneManager.LoadScene("Levels7-12");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Huvipuisto1" || Playeri.GetComponent<HandCollide>().nameofscene == "Huvipuisto2" || Playeri.GetComponent<HandCollide>().nameofscene == "Huvipuisto3" || Playeri.GetComponent<HandCollide>().nameofscene == "Treehouse1" || Playeri.GetComponent<HandCollide>().nameofscene == "Treehouse2" || Playeri.GetComponent<HandCollide>().nameofscene == "Treehouse3" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss")
        {
            SceneManager.LoadScene("Levels13-18");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "School1" || Playeri.GetComponent<HandCollide>().nameofscene == "School2" || Playeri.GetComponent<HandCollide>().nameofscene == "School3" || Playeri.GetComponent<HandCollide>().nameofscene == "Bicycle1" || Playeri.GetComponent<HandCollide>().nameofscene == "Bicycle2" || Playeri.GetComponent<HandCollide>().nameofscene == "Bicycle3")
        {
            SceneManager.LoadScene("Levels20-25");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Cinema1" || Playeri.GetComponent<HandCollide>().nameofscene == "Cinema2" || Playeri.GetComponent<HandCollide>().nameofscene == "Sewer2" || Playeri.GetComponent<HandCollide>().nameofscene == "Sewer1")
        {
            SceneManager.LoadScene("Levels26-31");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Party1" || Playeri.GetComponent<HandCollide>().nameofscene == "Party2" || Playeri.GetComponent<HandCollide>().nameofscene == "Party3" || Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "Work1" || Playeri.GetComponent<HandCollide>().nameofscene == "Work2" || Playeri.GetComponent<HandCollide>().nameofscene == "Work3")
        {
            SceneManager.LoadScene("Levels30-35");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Holidays1" || Playeri.GetComponent<HandCollide>().nameofscene == "Holidays2" || Playeri.GetComponent<HandCollide>().nameofscene == "Holidays3" || Playeri.GetComponent<HandCollide>().nameofscene == "Dementia1" || Playeri.GetComponent<HandCollide>().nameofscene == "Dementia2" || Playeri.GetComponent<HandCollide>().nameofscene == "Dementia3")
        {
            SceneManager.LoadScene("Levels37-42");

        }

        else if (Playeri.GetComponent<HandCollide>().nameofscene == "Eldercare1" || Playeri.GetComponent<HandCollide>().nameofscene == "Eldercare2" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            SceneManager.LoadScene("Levels43-45");

        }

        else
        {

            SceneManager.LoadScene("Levels1-6");
        }


        // LoadScene takes effect on the next frame, so these Destroy calls still run in the
        // current scene. Destroy is also deferred, so the Player destroyed first is still found
        // for the trail lookup.
        Destroy(GameObject.FindGameObjectWithTag("Player"));
        Destroy(GameObject.FindGameObjectWithTag("ScriptsObject"), 1f);
        Destroy(GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().trailrender.trail.gameObject);
        Destroy(SoundScript.instance.gameObject);
        Destroy(GameObject.FindGameObjectWithTag("SaveMe"));
        GameObject[] destroythese = GameObject.FindGameObjectsWithTag("SaveMe2");
        for (int i = 0; i < destroythese.Length; i++)
        {
            Destroy(destroythese[i]);
        }




    }



    /// <summary>
    /// Each of these methods fires one trigger on the Canvas animator. Which buttons move depends
    /// on the animator's states.
    /// </summary>
    public void HideButtons()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("HIDE");
    }

    public void HideButtonsPause()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("HIDEKAKS");
    }

    public void HideButScoret()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("HIDEBUTSCORE");
    }

    public void QUICKHIDE()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("QUICK");
    }

    public void UnHideButtons()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("UNHIDE");
    }

    public void SemiUnhideButtons()
    {
        GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("SEMI");
    }





    /// <summary>
    /// Leaves the pause screen in two phases. At once it restores music and buttons, re-enables the
    /// start sprites, sets Paused false and restores time scale. About a second later it resets the
    /// rollback speed, physics step, turn speed, camera animator and boss speed, then restarts
    /// movement if allowed.
    /// </summary>
    IEnumerator GoBackToGame()
    {
        SoundScript.instance.MusicFadeBack();
        SemiUnhideButtons();
        // The camera animator object stays off through the delay, and is turned back on only after
        // the Collectibles flag is ready to set.
        AnimaattoriOfCamera.gameObject.SetActive(false);
        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();

        if (ready.activeSelf)
            ready.GetComponent<SpriteRenderer>().enabled = true;
        if (grabit.activeSelf)
            grabit.GetComponent<SpriteRenderer>().enabled = true;

        PauseImage.GetComponent<Animator>().SetTrigger("BackToGame");




        if (!Playeri.GetComponent<RollBackPositions>().rollingback)
            Playeri.GetComponent<RollBackPositions>().movement.SetVelocityZero();



        Paused = false;


        if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
            // The boss stays stopped during the delay. The saved speed is restored after the
            // delay, further down.
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0f;
        }


        // Must run before the waits below, which use scaled time and would never finish at time
        // scale 0.
        Time.timeScale = timetime;

        if (Playeri.GetComponent<RollBackPositions>().rollingback == true)
        {


            Playeri.GetComponent<RollBackPositions>().sounds.StretchBackMusicOn();
        }





        yield return new WaitForSeconds(.8f);







        yield return new WaitForSeconds(.2f);
        Playeri.GetComponent<RollBackPositions>().HowFastRollBack = 1;

        // Physics steps every 0.025 seconds, 40 times per scaled second.
        Time.fixedDeltaTime = .025f;


        Playeri.GetComponent<RollBackPositions>().movement.turnspeed = 3.5f;
        Playeri.GetComponent<RollBackPositions>().continuepermission = true;


        GameObject.Find("Ads").GetComponent<Ads>().Hide();


        AnimaattoriOfCamera.gameObject.SetActive(true);

        if (neededPoints == 0)
        {
            AnimaattoriOfCamera.SetBool("Collectibles", false);
        }

        else
        {
            AnimaattoriOfCamera.SetBool("Collectibles", true);
        }




        // Movement restarts only when no rollback is running and RollBackPositions.letsrock is
        // set.
        if (!Playeri.GetComponent<RollBackPositions>().rollingback)
            if (Playeri.GetComponent<RollBackPositions>().letsrock == true)
            {
                Playeri.GetComponent<RollBackPositions>().movement.StartTheDamnThing();
            }




        if (Playeri.GetComponent<HandCollide>().nameofscene == "YoungBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "ChildBoss" || Playeri.GetComponent<HandCollide>().nameofscene == "OldBoss")
        {
           GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = speedmuuttuja;
        }


        StartCoroutine(pointsfadein());

      

        yield return new WaitForSeconds(.2f);

        // Hiding the pause image last makes Update accept pause requests again.
        PauseImage.SetActive(false);

        Resources.UnloadUnusedAssets();





    }

    /// <summary>
    /// Builds the pause screen: it stops the rollback music, hides the start sprites and the
    /// collectible indicator, and shows PauseImage. Update sets Paused and time scale before
    /// starting it.
    /// </summary>
    private IEnumerator GoToMenu()
    {



        if (Playeri.GetComponent<RollBackPositions>().rollingback == true)
        {
            Playeri.GetComponent<RollBackPositions>().sounds.StretchBackMusicOff();
        }


        if (ready.activeSelf)
            ready.GetComponent<SpriteRenderer>().enabled = false;
        if (grabit.activeSelf)
            grabit.GetComponent<SpriteRenderer>().enabled = false;
        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
        instance.collectibleindicator.gameObject.SetActive(false);
        PauseImage.SetActive(true);

        yield return new WaitForSeconds(0);



    }

    /// <summary>
    /// Changes the count by one and refreshes the label. No bounds are applied in either direction.
    /// </summary>
    public void addPoints()
    {
        points++;
        collectibleamount.text = (points + "/" + neededPoints);
    }

    public void removePoints()
    {
        points--;
        collectibleamount.text = (points + "/" + neededPoints);
    }


    public int tellPoints()
    {

        return points;
    }




    #region kerruttavat palikat

    /// <summary>
    /// Fruit must arrive in a fixed order: pineapple at 0 points, strawberry_box at 1, banana at 2.
    /// Each correct one fires Finish trigger "1", "2" or "3", plays its sound and adds a point.
    /// Anything else fails. Example: banana at 1 point, or any fruit at 3 points, starts
    /// SmoothieWaitAndDie.
    /// </summary>
    public void SmoothiePoints(GameObject fruit)
    {
        if (points == 0 && fruit.name == "pineapple")
        {
            GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>().SetTrigger("1");
            GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>().Play();
            addPoints();
        }
        else if (points == 1 && fruit.name == "strawberry_box")
        {
            GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>().SetTrigger("2");
            GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>().Play();
            addPoints();
        }
        else if (points == 2 && fruit.name == "banana")
        {
            GameObject.FindGameObjectWithTag("Finish").GetComponent<Animator>().SetTrigger("3");
            GameObject.FindGameObjectWithTag("Finish").GetComponent<AudioSource>().Play();
            addPoints();
        }
        else
        {

            StartCoroutine(SmoothieWaitAndDie());
        }

    }

    /// <summary>
    /// Failure path. It leaves the player at 1 hitpoint, drops the held object and stops movement,
    /// plays Point, then after 0.4 seconds starts immortality and the losing rollback.
    /// </summary>
    public IEnumerator SmoothieWaitAndDie()
    {
        hitpoints = 1;
        Playeri.GetComponent<RollBackPositions>().grabber.DropObject();

        // The bubble flag is raised only in scenes with a HeavyBallero that are not ChildBoss or
        // YoungBoss, and only if it is not already set.
        if (FruitBubbleShow == false)
        {
            if (GameObject.FindGameObjectWithTag("HeavyBallero"))
            {
                if (GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "ChildBoss" && GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().nameofscene != "YoungBoss")
                    FruitBubbleShow = true;
            }
        }


        Playeri.GetComponent<RollBackPositions>().movement.SetVelocityZero();
        Playeri.GetComponent<RollBackPositions>().handcollide.animaattori.SetTrigger("Point");
        yield return new WaitForSeconds(.4f);
        Playeri.GetComponent<RollBackPositions>().StartImmortalityWait();
        Playeri.GetComponent<RollBackPositions>().handcollide.StartLoseRollBack(true);


    }

    #endregion



    /// <summary>
    /// Swaps the ScoreBoard image to score_window and sets saajakaa, which other code can read.
    /// </summary>
    public void MakeGraphics()
    {
        GameObject.Find("ScoreBoard").GetComponent<Image>().sprite = Resources.Load("Sprites/score_window", typeof(Sprite)) as Sprite;
        saajakaa = true;
    }


    /// <summary>
    /// Opens the stamina popup when stored Stamina is below 50 and no popup exists. The instance is
    /// renamed NoStaminaPopUp so the Find check matches it on the next call. It also requests a
    /// pause.
    /// </summary>
    public void StaminaShoppi()
    {
        if (GameObject.Find("NoStaminaPopUp") == null)
        {
            if (PlayerPrefs.GetInt("Stamina") < 50)
            {
                PauseGame();
                GameObject stashop = Instantiate((Resources.Load("Prefabs/NoStaminaPopUp", typeof(GameObject)) as GameObject), GameObject.Find("Canvas").transform);
                stashop.name = "NoStaminaPopUp";
                stashop.GetComponent<Animator>().SetTrigger("getu");
            }

        }

    }


    public void MakePopup1()
    {
    }

    public void MakePopup2()
    {
    }


    /// <summary>
    /// Reports whether SmoothieWaitAndDie raised the bubble flag since the last pointsfadein.
    /// </summary>
    public bool DoIShowBubble()
    {
        return FruitBubbleShow;
    }



}
