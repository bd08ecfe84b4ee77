/*
 * Drives the player's hand through one level, from the intro pages to the rewind after a grab.
 * Awake and Start seed PlayerPrefs keys, hide the level buttons and work out the base speed. The
 * vainamoinen coroutine then runs the pre-play sequence: score board page, comic, tutorial cards
 * and a camera pan. That sequence ends when a key press with enough stamina sets letsrock. While
 * movement is on, Update moves and steers the hand and pushes each recorded hand rotation onto
 * rotationstack as the trail grows, and FixedUpdate adds to the stretch distance shown in the Dist
 * text. A grab rewinds the stack and trail together through rollbacktopoint, and ImmortalityWait
 * clears the rollback flags and restores speed before movement resumes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

// Ghost Hand:n kontrollaili. HOITAA KAIKEN!
public class RollBackPositions : MonoBehaviour
{

    //Trailrender on hukkateippi, movement liikk koko ajan eteenpin, GrabAndPull huristaa kroppaa, HandCollide on t?rm?ystunniste
    public TrailRendererWith2DCollider trailrender;
    public MovementScript movement;
    public GrabAndPull grabber;
    public HandCollide handcollide;

    //Piirraan teippi ehk 2 lenipuf / fixedUpdate
    private bool piirra = true;
    /// <summary>
    /// Update pushes hand rotations here and PopStack pops them newest first, so a rewind replays
    /// the path backwards; positions are not stored here but taken from the trail's
    /// centerPositions.
    /// </summary>
    public Stack<Quaternion> rotationstack = new Stack<Quaternion>();
    //Suunta jota k?tt? kytee
    public string direction = string.Empty;
    //ScorepagePage GameObjecti. N?yt?n pistem? vai sitten ei.
    public GameObject pagepage;
    //Piste-UiText, hommaa mit piste on nyt ja sillei
    private GameObject distText;
    //N?pp?in jolla voi ite pist?? pysyymn?
    public bool grabit = false;
    //Retrymisen info
    public bool retryretry = false;
    //AudioEffektien kontrolli
    public HandSounds sounds;
    /// <summary>
    /// Update pushes this transform's rotation, and PopStack overwrites both its rotation and its
    /// position.
    /// </summary>
    public Transform hand;
    //lastenk?den wristbandin
    public Sprite wristband;
    //lastenk?den paidan TURHA
    public Material sleeve;
    //lastenk?s wristbandon t?m? wristband
    public GameObject wristbandonthishand;
    //Normisp?
    private float normalspeed;
    //Piste
    public float venypituusfloat;
    //Ollaa palauttamassa eli ei sy
    public bool rollingback;
    //Kuoleman kliffiin ollaa palauttamassa eli ei sy
    public bool deathrollingback;
    //K?si koskee objektia ihan vaikka aamukasilt? syntyess? / Sy koitos liike alkaa jos saa nopeutta
    public bool touchingobject;
    //Ei viel? t?nn m t?tis
    public bool dontstartyet;
    //Ollaan menossa
    public bool letsrock;
    //Premissio ett vois mennn tiedostoa seuraavaan eli niinku pystyy painamaan seuraavaa nappulaa tiedostoss
    public bool continuepermission;
    /// <summary>
    /// Holds the helper stripe instance that vainamoinen creates when HelpNumber is 6.
    /// </summary>
    private GameObject arttu;
    //Pause
    public bool pausetusok;
    public bool destroyerofme;
    //Nopee liike ku kaatuu kliffiin
    public int HowFastRollBack = 1;
    /// <summary>
    /// Stays true until about 1.1 s after play starts (0.2 + 0.6 + 0.3 s of waits in vainamoinen);
    /// while true, Update ignores steering from both direction and the arrow keys.
    /// </summary>
    private bool startdyingcant = true;
    //Pituus laskee
    public bool laskepisteita = true;

    /// <summary>
    /// Runs before Start: seeds the "startanimation" and "Venypituus" keys if they are absent,
    /// hides the level buttons until vainamoinen turns them back on, enables the Canvas animator
    /// and caches the Dist text object.
    /// </summary>
    void Awake()
    {
        //Jos ei ole
        if (!PlayerPrefs.HasKey("startanimation"))
        {
            //Tee tosi
            PlayerPrefs.SetInt("startanimation", 1);
            // A startanimation value of 1 marks a fresh start; vainamoinen reads it to run the
            // full intro and writes 0 once that has been shown.
            PlayerPrefs.Save();
        }

        //Jos ollaan ajamassa mist?? scenest? yli pelin koon eli onko menu scene - Luee ton BVUI: Sit jos on niin jos on teak?auksia yms Tutorialia sceness?
        if (SceneManager.GetActiveScene().buildIndex > 25 && GameObject.FindGameObjectsWithTag("TutorialCard").Length > 0)
        {
            //Hvit? tutorialit
            Destroy(GameObject.FindGameObjectWithTag("TutorialCard"));
        }

        //Jos ei ole
        if (!PlayerPrefs.HasKey("Venypituus"))
        {
            //Tee 0 eli alotus
            PlayerPrefs.SetFloat("Venypituus", 0);
            PlayerPrefs.Save();

        }

        // When Login.FB.IsLoggedIn is true, the first Animator found under the main camera is
        // disabled here, although vainamoinen later sets triggers and bools on that same animator.
        if (Login.FB.IsLoggedIn)
        {
            Camera.main.GetComponentInChildren<Animator>().enabled = false;
        }


        //Nuke up all those loose assets that are unloaded put there for no apparent reason
        //Clean up this mess
        Resources.UnloadUnusedAssets();
        //Piilota ne palat
        PointsScript.instance.nappi1.SetActive(false);
        // Like nappi1 above, nappi2 to nappi4 are deactivated; nappi5 stays active but its Button
        // and Image are turned off, so it can't be seen or clicked. vainamoinen reverses all five
        // once the intro is over.
        PointsScript.instance.nappi2.SetActive(false);
        PointsScript.instance.nappi3.SetActive(false);
        PointsScript.instance.nappi4.SetActive(false);
        //Kilik ja nappula my?s off ja ny skipattiin jo tehtyyn
        PointsScript.instance.nappi5.GetComponent<Button>().enabled = false;
        PointsScript.instance.nappi5.GetComponent<Image>().enabled = false;

        // The Canvas animator is enabled on every Awake, but the FREEDOMKIKKEL trigger fires only
        // when startanimation is 1.
        GameObject.Find("Canvas").GetComponent<Animator>().enabled = true;
        //Jos oli uus
        if (PlayerPrefs.GetInt("startanimation") == 1)
        {
            GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("FREEDOMKIKKEL");

        }

        // Found once by name and reused by FixedUpdate and vainamoinen whenever the distance text
        // changes.
        distText = GameObject.Find("Dist");

        //En tuhoa t?t

        DontDestroyOnLoad(gameObject);
    }
    
    /// <summary>
    /// Sets the base speed to a third of the current movement.speed. For example, a speed of 0.09
    /// gives 0.03. It takes effect when ImmortalityWait next copies normalspeed into
    /// movement.speed.
    /// </summary>
    public void harakkamove()
    {
        normalspeed = movement.speed / 3f;
    }

    // Use this for initialization
    void Start()
    {

        //Lyk? sinne pause skriptiin ett toi on tss
        PointsScript.instance.GetComponent<AndroidMouseScript>().rollbackpositions = this;

        //wbst sit roikkaa t? on lastenk?s
        wristbandonthishand.GetComponent<SpriteRenderer>().sprite = wristband;

        //perusspeed
        normalspeed = movement.speed;

        //Jos pomomeno
        if (handcollide.nameofscene == "ChildBoss" || handcollide.nameofscene == "YoungBoss" || handcollide.nameofscene == "OldBoss")
        {
            //Kelita
            normalspeed = movement.speed * 3f;
            // In the three boss scenes the 3x multiplier set just above is replaced when
            // HelpNumber is 5 (1.99x) or 6 (2.05x). For example, a movement.speed of 0.1 gives
            // 0.3, 0.199 or 0.205.
            if (PointsScript.instance.HelpNumber == 5)
            {
                normalspeed = movement.speed * 1.99f;
            }
            if (PointsScript.instance.HelpNumber == 6)
            {
                normalspeed = movement.speed * 2.05f;
            }
        }


        // The global death counters are created with 0 only when missing, so existing totals are
        // kept.
        if (!PlayerPrefs.HasKey("Leveldeaths"))
        {
            PlayerPrefs.SetInt("Leveldeaths", 0);
            PlayerPrefs.Save();
        }

        //Kuolee
        if (!PlayerPrefs.HasKey("Totaldeaths"))
        {
            PlayerPrefs.SetInt("Totaldeaths", 0);
            PlayerPrefs.Save();
        }

        //Jos ei ole pisteit? niin tehd? seke hehe
        if (!PlayerPrefs.HasKey(handcollide.nameofscene+"deaths"))
        {
            // The per-scene keys are written only when absent, so an existing record for this
            // scene is never overwritten; this key and the stretch key below are saved by the
            // single Save that follows.
            PlayerPrefs.SetInt(handcollide.nameofscene + "deaths", 999);
        }

        //Jos ei ole pisteit? niin tehd? seke hehe
        if (!PlayerPrefs.HasKey(handcollide.nameofscene + "stretch"))
        {
            PlayerPrefs.SetFloat(handcollide.nameofscene + "stretch", 9999);
        }

        //SAVE
        PlayerPrefs.Save();
        // vainamoinen is started only after all keys are seeded, because it reads startanimation
        // and Venypituus straight away.
        StartCoroutine (vainamoinen());
        HowFastRollBack = 1;
    }

    /// <summary>
    /// Runs the whole lead-in to play. It branches on startanimation and on the state of the
    /// "Sarjis" comic object: 1 or -1 resets distance and level deaths, while other values restore
    /// the saved distance. It then re-enables the buttons and plays the tutorial cards. Finally it
    /// waits for a key press with enough stamina, which sets letsrock, and starts the spawn,
    /// ImmortalityWait and the start animations.
    /// </summary>
    public IEnumerator vainamoinen()
    {
        // Looked up by name once here; the branch without a comic looks it up again before use.
        GameObject indeed = GameObject.Find("ScoreBoard");
        // The first SpriteRenderer under the main camera is used as the page object; FixedUpdate
        // fetches it again if it has been destroyed.
        pagepage = Camera.main.GetComponentInChildren<SpriteRenderer>().gameObject;

        //Jos alotus peli ? niin varmuuskopio
        if (PlayerPrefs.GetInt("startanimation") == 1 || PlayerPrefs.GetInt("startanimation") == -1)
        {
            //Pituuslasku nollataan koska tutorial pit?? skipat
            PlayerPrefs.SetInt("Leveldeaths", 0);
            // On a fresh start the run length and level deaths go back to zero, both in prefs and
            // in memory, so the Dist text shows "0".
            PlayerPrefs.SetFloat("Venypituus", 0);
            PlayerPrefs.Save();
            venypituusfloat = 0;
            //Piste
            distText.GetComponent<Text>().text = (venypituusfloat / 100f).ToString("0.##");
            //Page
            pagepage.GetComponent<SpriteRenderer>().enabled = true;
            // There are three cases. In this one the comic exists, its sarjis renderer is disabled
            // and it hasn't been seen, and the score board is used as a start page. In the next
            // one the comic has already been seen, and only ads are unhidden. In the last one
            // there is no comic, and the same start page flow runs. If the comic exists with
            // sarjis enabled, none of the three runs.
            if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().sarjis.enabled == false && !GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
            {
                pagepage.GetComponent<Animator>().enabled = false;
                // The page animator stays off while the static page sprite loaded from Resources
                // is shown; it is turned back on once the player continues.
                pagepage.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/PaperAnimation/Page/GtB_page", typeof(Sprite)) as Sprite;
                GameObject clearteksti = indeed.transform.Find("ClearText").gameObject;
                clearteksti.SetActive(false);

                // With startanimation 1 the board animates in directly. Otherwise (the -1 case) it
                // is first moved to z -9999, and its z is set back to 0 after the continue wait.
                if (PlayerPrefs.GetInt("startanimation") == 1)
                {
                    indeed.GetComponent<Animator>().SetTrigger("getu");
                }
                else
                {
                    indeed.GetComponent<RectTransform>().position = new Vector3(indeed.GetComponent<RectTransform>().position.x, indeed.GetComponent<RectTransform>().position.y, -9999);
                    indeed.GetComponent<Animator>().SetTrigger("getu");
                }
                
                GameObject tekstiteksti = GameObject.Find("TextNext");
                // The button label follows the "Language" pref: values 1 to 4 each set their own
                // text, and 4 also sets the font size to 52. Any other value leaves the label as
                // it is in the scene.
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    tekstiteksti.GetComponent<Text>().text = "Play!    >";
                }
                else if (PlayerPrefs.GetInt("Language") == 2)
                {
                    tekstiteksti.GetComponent<Text>().text = " 开始游戏";
                }
                else if (PlayerPrefs.GetInt("Language") == 3)
                {
                    tekstiteksti.GetComponent<Text>().text = " 開始遊戲";
                }
                else if (PlayerPrefs.GetInt("Language") == 4)
                {
                    tekstiteksti.GetComponent<Text>().fontSize = 52;
                    tekstiteksti.GetComponent<Text>().text = "プレイ   >";
                }
                
                // Polls once per physics step until HandCollide sets canIContinue. A
                // startanimation of -1 skips the wait: it is changed to 1 and the flag is set
                // here, so the loop exits on its next check.
                while (handcollide.canIContinue == false)
                {
                    yield return new WaitForFixedUpdate();
                    if (PlayerPrefs.GetInt("startanimation") == -1)
                    {
                        PlayerPrefs.SetInt("startanimation", 1);
                        PlayerPrefs.Save();
                        handcollide.canIContinue = true;
                    }
                }
                if (PlayerPrefs.GetInt("Ads") == 1)
                {
                    GameObject.Find("Ads").GetComponent<Ads>().Unhide();
                }
                // The board animates out and canIContinue is cleared, so any later page has to
                // wait for a new continue.
                indeed.GetComponent<Animator>().SetTrigger("godo");
                GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("MITENSYDAMETTOIMII");
                handcollide.canIContinue = false;

                yield return new WaitForSeconds(0.5f);
                // After the half-second wait the same button is relabelled with the per-language
                // next-level text.
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    tekstiteksti.GetComponent<Text>().text = "Next    >";
                }
                else if (PlayerPrefs.GetInt("Language") == 2)
                {
                    tekstiteksti.GetComponent<Text>().text = "  下一关";
                }
                else if (PlayerPrefs.GetInt("Language") == 3)
                {
                    tekstiteksti.GetComponent<Text>().text = "  下一關";
                }
                else if (PlayerPrefs.GetInt("Language") == 4)
                {
                    tekstiteksti.GetComponent<Text>().fontSize = 52;
                    tekstiteksti.GetComponent<Text>().text = "次へ     >";
                }



                pagepage.GetComponent<Animator>().enabled = true;
                clearteksti.SetActive(true);
                // Puts the board back at z 0 after the possible -9999 offset above.
                indeed.GetComponent<RectTransform>().position = new Vector3(indeed.GetComponent<RectTransform>().position.x, indeed.GetComponent<RectTransform>().position.y, 0);
                // The power-up button and shop are hidden, and sharing is shown only when logged
                // in. The board image is then cleared before unloading unused assets, so the
                // dropped sprite can be released.
                indeed.transform.FindChild("PowerUpButton").gameObject.SetActive(false);
                indeed.GetComponent<ScoreBoardScript>().SetShopInactive();
           
                if (Login.FB.IsLoggedIn)
                {
                    indeed.GetComponent<ScoreBoardScript>().SetShareActive();
                }
                indeed.GetComponent<Image>().sprite = null;
                Resources.UnloadUnusedAssets();
            }
            else if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().sarjis.enabled == false && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
            {
                if (PlayerPrefs.GetInt("Ads") == 1)
                {
                    GameObject.Find("Ads").GetComponent<Ads>().Unhide();
                }
            }
            else if (!GameObject.Find("Sarjis"))
            {
                pagepage.GetComponent<Animator>().enabled = false;
                pagepage.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/PaperAnimation/Page/GtB_page", typeof(Sprite)) as Sprite;
                indeed = GameObject.Find("ScoreBoard");
                GameObject clearteksti = indeed.transform.Find("ClearText").gameObject;
                clearteksti.SetActive(false);
                if (PlayerPrefs.GetInt("startanimation") == 1)
                {
                    indeed.GetComponent<Animator>().SetTrigger("getu");
                }
                else
                {
                    indeed.GetComponent<RectTransform>().position = new Vector3(indeed.GetComponent<RectTransform>().position.x, indeed.GetComponent<RectTransform>().position.y, -9999);
                    indeed.GetComponent<Animator>().SetTrigger("getu");
                }
                
                GameObject tekstiteksti = GameObject.Find("TextNext");
                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    tekstiteksti.GetComponent<Text>().text = "Play!    >";
                }
                else if (PlayerPrefs.GetInt("Language") == 2)
                {
                    tekstiteksti.GetComponent<Text>().text = " 开始游戏";
                }
                else if (PlayerPrefs.GetInt("Language") == 3)
                {
                    tekstiteksti.GetComponent<Text>().text = " 開始遊戲";
                }
                else if (PlayerPrefs.GetInt("Language") == 4)
                {
                    tekstiteksti.GetComponent<Text>().fontSize = 52;
                    tekstiteksti.GetComponent<Text>().text = "プレイ   >";
                }
                
                while (handcollide.canIContinue == false)
                {
                    yield return new WaitForFixedUpdate();
                    if (PlayerPrefs.GetInt("startanimation") == -1)
                    {
                        PlayerPrefs.SetInt("startanimation", 1);
                        PlayerPrefs.Save();
                        handcollide.canIContinue = true;
                    }
                    // In this branch the page animator is disabled again on every pass of the wait
                    // loop, which holds the static page until the player continues.
                    pagepage.GetComponent<Animator>().enabled = false;

                }
                if (PlayerPrefs.GetInt("Ads") == 1)
                {
                    GameObject.Find("Ads").GetComponent<Ads>().Unhide();
                }
                indeed.GetComponent<Animator>().SetTrigger("godo");
                GameObject.Find("Canvas").GetComponent<Animator>().SetTrigger("MITENSYDAMETTOIMII");
                handcollide.canIContinue = false;
                yield return new WaitForSeconds(0.5f);


                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    tekstiteksti.GetComponent<Text>().text = "Next    >";
                }
                else if (PlayerPrefs.GetInt("Language") == 2)
                {
                    tekstiteksti.GetComponent<Text>().text = "  下一关";
                }
                else if (PlayerPrefs.GetInt("Language") == 3)
                {
                    tekstiteksti.GetComponent<Text>().text = "  下一關";
                }
                else if (PlayerPrefs.GetInt("Language") == 4)
                {
                    // Unlike the comic branch, language 4 here uses font size 37 and a longer
                    // label.
                    tekstiteksti.GetComponent<Text>().fontSize = 37;
                    tekstiteksti.GetComponent<Text>().text = "次のステージへ";
                }


                if (handcollide.nameofscene == "Huvipuisto2")
                {
                    // Huvipuisto2 removes its HUIPUTUSPAGE object here and also in the
                    // returning-player branch below.
                    Destroy(GameObject.Find("HUIPUTUSPAGE"));
                }
                clearteksti.SetActive(true);
                indeed.GetComponent<RectTransform>().position = new Vector3(indeed.GetComponent<RectTransform>().position.x, indeed.GetComponent<RectTransform>().position.y, 0);
                pagepage.GetComponent<Animator>().enabled = true;
                indeed.transform.FindChild("PowerUpButton").gameObject.SetActive(false);
                indeed.GetComponent<ScoreBoardScript>().SetShopInactive();
                if (Login.FB.IsLoggedIn)
                {
                    indeed.GetComponent<ScoreBoardScript>().SetShareActive();
                }
                indeed.GetComponent<Image>().sprite = null;
                Resources.UnloadUnusedAssets();
            }


            //Jos ei ole sarjakuva
            if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().sarjis.enabled == false && !GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
            {
                // After the start page, an unseen comic has its sarjis renderer enabled so it can
                // be shown further down.
                GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().sarjis.enabled = true;
            }

            //Jos ei ole tutorial
            if (PointsScript.instance.neededPoints == 0 && !GameObject.Find("Sarjis"))
            {
                Camera.main.GetComponentInChildren<Animator>().SetBool("Collectibles", false);
            }
            else
            {
                Camera.main.GetComponentInChildren<Animator>().SetBool("Collectibles", true);
            }
            Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageStart");
            SoundScript.instance.startsounds[0].GetComponent<AudioSource>().Play();
            // If MenuMusic has an AudioSource, its volume is halved four times at 0.25, 0.2, 0.2
            // and 0.2 s, ending at 1/16 of the start value (0.8 becomes 0.05). That takes 0.85 s
            // in total. Each step looks the object up again in case it was removed mid-fade.
            if (GameObject.Find("MenuMusic") && GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>())
            {
                yield return new WaitForSeconds(0.25f);
                if (GameObject.Find("MenuMusic"))
                {
                    GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
                }
                yield return new WaitForSeconds(0.2f);
                if (GameObject.Find("MenuMusic"))
                {
                    GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
                }
                yield return new WaitForSeconds(0.2f);
                if (GameObject.Find("MenuMusic"))
                {
                    GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
                }
                yield return new WaitForSeconds(0.2f);
                if (GameObject.Find("MenuMusic"))
                {
                    GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume = GameObject.Find("MenuMusic").GetComponentInChildren<AudioSource>().volume * 0.5f;
                }
            }
            else
            {
                // Without menu music the same 0.85 s passes, so the rest of the sequence keeps its
                // timing.
                yield return new WaitForSeconds(0.85f);
            }
        }
        //jos alotus ei ole nll
        else
        {
            
            if (Login.FB.IsLoggedIn)
            {
                // Returning-player branch: the board gets the same cleanup as after the start
                // page, without showing the page first.
                indeed.GetComponent<ScoreBoardScript>().SetShareActive();
            }
            indeed.transform.FindChild("PowerUpButton").gameObject.SetActive(false);
            indeed.GetComponent<ScoreBoardScript>().SetShopInactive();
            indeed.GetComponent<Image>().sprite = null;
            if (handcollide.nameofscene == "Huvipuisto2")
            {
                Destroy(GameObject.Find("HUIPUTUSPAGE"));
            }


            //Piste on jo tallennettu ja erikseen tallennettu mik oli se todellinen piste edell kerrasta
            venypituusfloat = PlayerPrefs.GetFloat("Venypituus");
            // The distance saved earlier is restored and shown divided by 100 with at most two
            // decimals. For example, 1234 shows "12.34" and 1200 shows "12".
            distText.GetComponent<Text>().text = (venypituusfloat / 100f).ToString("0.##");
            //Piire papru esiin tutoriaalissa
            if (PointsScript.instance.neededPoints > 0)
            {
                // If the level needs points the page is shown with the GoWest trigger; otherwise
                // it is hidden with GoEast.
                pagepage.GetComponent<SpriteRenderer>().enabled = true;
                Camera.main.GetComponentInChildren<Animator>().SetTrigger("GoWest");
            }
            //Piire papruu ei ole esiin
            else
            {

                pagepage.GetComponent<SpriteRenderer>().enabled = false;
                Camera.main.GetComponentInChildren<Animator>().SetTrigger("GoEast");
            }
        }

        // Feidaa fires only on a fresh start in a level that needs no points and has a comic that
        // has already been seen.
        if (PointsScript.instance.neededPoints == 0 && GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready && PlayerPrefs.GetInt("startanimation") == 1)
        {
            Camera.main.GetComponentInChildren<Animator>().SetTrigger("Feidaa");
        }

        if (GameObject.Find("MenuMusic") )
        {
            GameObject.Find("MenuMusic").transform.GetChild(0).gameObject.SetActive(false);
        }

        // Game music is started from the beginning if it isn't playing, otherwise it is faded
        // back.
        if(SoundScript.instance.gamemusic.isPlaying == false)
        {
            SoundScript.instance.MusicOn();
        }
        else
        {
            SoundScript.instance.MusicFadeBack();
        }
        if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready == false && PlayerPrefs.GetInt("startanimation") == 1)
        {
            // On a fresh start with an unseen comic, the comic is shown and its showing flag is
            // polled every frame.
            GameObject sarja = GameObject.Find("Sarjis");
            sarja.GetComponent<SarjakuvaScripti>().Show();
            while (sarja.GetComponent<SarjakuvaScripti>().showing)
            {
                yield return new WaitForSeconds(0);
                StopAllCoroutines();
            }

        }

        // These lines undo the button hiding done in Awake; then PointsScript's UnHideButtons and
        // makePreparations run.
        PointsScript.instance.nappi1.SetActive(true);
        PointsScript.instance.nappi2.SetActive(true);
        PointsScript.instance.nappi3.SetActive(true);
        PointsScript.instance.nappi4.SetActive(true);
        PointsScript.instance.nappi5.GetComponent<Button>().enabled = true;
        PointsScript.instance.nappi5.GetComponent<Image>().enabled = true;
        PointsScript.instance.UnHideButtons();
        PointsScript.instance.makePreparations();

        //Jos tutti kortteja ?
        GameObject[] tutti = GameObject.FindGameObjectsWithTag("TutorialCard");

        // Cards tagged TutorialCard are played only on a fresh start. Up to two of them are shown,
        // in the order the tag search returned them, followed by TUTTIRITARITUTORIAALI if it
        // exists. Each one animates in, waits 1 s, is dismissed by any key or by pausing, animates
        // out and is destroyed after 0.5 s.
        if (tutti.Length > 0 && PlayerPrefs.GetInt("startanimation") == 1)
        {
            tutti[0].GetComponent<Animator>().SetTrigger("getu");
            // continuepermission is cleared so the loop below needs a new key press. pausetusok is
            // set only when there is no comic or the comic has been seen, and it is cleared again
            // by that key press.
            continuepermission = false;
            if (!GameObject.Find("Sarjis"))
            {
                pausetusok = true;
            }
            if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
            {
                pausetusok = true;
            }
            yield return new WaitForSeconds(1f);
            // The loop also ends when PointsScript reports Paused, so pausing dismisses the card
            // as well.
            while (!continuepermission && !PointsScript.instance.Paused)
            {
                if (Input.anyKeyDown)
                {
                    continuepermission = true;
                    pausetusok = false;
                }
                yield return new WaitForSeconds(0);
            }
            // Unity's null check skips the out-animation if the card was destroyed while waiting.
            if (tutti[0])
            {
                tutti[0].GetComponent<Animator>().SetTrigger("godo");
            }

            yield return new WaitForSeconds(0.5f);
            Destroy(tutti[0]);
            if (tutti.Length > 1)
            {
                if (!GameObject.Find("Sarjis"))
                {
                    pausetusok = true;
                }
                if (GameObject.Find("Sarjis") && GameObject.Find("Sarjis").GetComponent<SarjakuvaScripti>().seenalready)
                {
                    pausetusok = true;
                }

                tutti[1].GetComponent<Animator>().SetTrigger("getu");


                continuepermission = false;

                yield return new WaitForSeconds(1f);
                while (!continuepermission && !PointsScript.instance.Paused)
                {
                    if (Input.anyKeyDown)
                    {
                        continuepermission = true;
                        pausetusok = false;
                    }
                    yield return new WaitForSeconds(0);
                }


                tutti[1].GetComponent<Animator>().SetTrigger("godo");

                yield return new WaitForSeconds(0.5f);
                Destroy(tutti[1]);
                if (GameObject.Find("TUTTIRITARITUTORIAALI"))
                {
                    GameObject naanaa = GameObject.Find("TUTTIRITARITUTORIAALI");
                    naanaa.GetComponent<Animator>().SetTrigger("getu");


                    continuepermission = false;

                    yield return new WaitForSeconds(1f);
                    while (!continuepermission && !PointsScript.instance.Paused)
                    {
                        if (Input.anyKeyDown)
                        {
                            continuepermission = true;
                            pausetusok = false;
                        }
                        yield return new WaitForSeconds(0);
                    }

                    naanaa.GetComponent<Animator>().SetTrigger("godo");
                    Destroy(naanaa, 0.5f);
                }
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.5f);
            // Clearing startanimation after the cards stops them from running again on later
            // attempts.
            PlayerPrefs.SetInt("startanimation", 0);
            PlayerPrefs.Save();
        }

        else if(tutti.Length > 0)
        {
            //Tappaa se
            Destroy(tutti[0]);
            // When this isn't a fresh start the cards are removed without being shown: the first
            // two tagged cards and TUTTIRITARITUTORIAALI.
            if (tutti.Length > 1)
            {
                Destroy(tutti[1]);
            }
            if (GameObject.Find("TUTTIRITARITUTORIAALI"))
            {
                Destroy(GameObject.Find("TUTTIRITARITUTORIAALI"));
            }
        }


        //Jos on alotus niin ei enemp m
        if(PlayerPrefs.GetInt("startanimation") == 1) {
            // Clears the fresh-start marker on paths that skipped the tutorial block.
            PlayerPrefs.SetInt("startanimation", 0);
            PlayerPrefs.Save();
        }

        // Pausing is allowed from here on, whatever the tutorial steps set before.
        pausetusok = true;

        Resources.UnloadUnusedAssets();

        // The ready indicator appears and every object tagged Tutorial gets its bubble turned on.
        PointsScript.instance.ready.SetActive(true);
        //Jos tutoriaaleja sit
        GameObject[] tutoriaalit = GameObject.FindGameObjectsWithTag("Tutorial");
        for (int i = 0; i < tutoriaalit.Length; i++)
        {
            tutoriaalit[i].GetComponent<TutorialBubble>().SetBubbleOn();
        }

        

        // HelpNumber 4, 5 and 6 start PointsScript.HelpMe. Number 6 also instantiates the
        // ApuStripe prefab and plays an audio clip loaded from Resources on it.
        if (PointsScript.instance.HelpNumber == 4 || PointsScript.instance.HelpNumber == 5 || PointsScript.instance.HelpNumber == 6)
        {
            if (PointsScript.instance.HelpNumber == 6)
            {
                arttu = Instantiate(Resources.Load("Prefabs/ApuStripe", typeof(GameObject)) as GameObject);
                arttu.GetComponent<AudioSource>().clip = Resources.Load("Sprites/HelpNumbers/Hmm", typeof(AudioClip)) as AudioClip;
                arttu.GetComponent<AudioSource>().Play();
            }
            StartCoroutine(PointsScript.instance.HelpMe());
        }
        

        yield return new WaitForSeconds(0.5f);

        // Runs each frame until letsrock. In non-boss levels, a Left or Right direction pans the
        // camera 0.3 units per frame toward -offsetX or +offsetX; in Sewer2 and Work3 it pans
        // vertically using offsetY. Outside those panning cases, a key press while not paused and
        // with direction other than "DAMN" tries to start the level.
        while (!letsrock)
        {
            if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "OldBoss" && handcollide.nameofscene != "Sewer2" && handcollide.nameofscene != "Work3" && direction == "Left")
            {
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");
                // The first test moves a full step, and the second snaps to the limit on the last
                // step. For example, with offsetX 5 and x at -4.8, -5.1 > -5 fails but -5.1 > -5.3
                // holds, so x is set to -5.
                if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.x - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetX)
                {
                    // z is fixed at -10 on each pan step.
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x - 0.3f, Camera.main.transform.position.y, -10);
                }
                else if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.x - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetX - 0.3f)
                {
                    Camera.main.transform.position = new Vector3(-Camera.main.GetComponent<CameraScript>().offsetX, Camera.main.transform.position.y, -10);
                }
                
            }
            else if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "OldBoss" && handcollide.nameofscene != "Sewer2" && handcollide.nameofscene != "Work3" && direction == "Right")
            {
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");
                if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.x + 0.3f < Camera.main.GetComponent<CameraScript>().offsetX)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + 0.3f, Camera.main.transform.position.y, -10);
                }
                else if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.x + 0.3f < Camera.main.GetComponent<CameraScript>().offsetX + 0.3f)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.GetComponent<CameraScript>().offsetX, Camera.main.transform.position.y, -10);
                }
            }
            else if ((handcollide.nameofscene == "Sewer2" || handcollide.nameofscene == "Work3") && direction == "Left")
            {
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");
                if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.y - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetY)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - 0.3f, -10);
                }
                else if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.y - 0.3f > -Camera.main.GetComponent<CameraScript>().offsetY - 0.3f)
                {
                    // Snapping at the lower limit also sets x to -offsetX, not only y.
                    Camera.main.transform.position = new Vector3(-Camera.main.GetComponent<CameraScript>().offsetX, -Camera.main.GetComponent<CameraScript>().offsetY, -10);
                }
            }
            else if ((handcollide.nameofscene == "Sewer2" || handcollide.nameofscene == "Work3") && direction == "Right")
            {
                PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fade");
                // The upper vertical limit is offsetY - 0.6. For example, with offsetY 4 and y at
                // 3.3, 3.6 < 3.4 fails but 3.6 < 4.3 holds, so y snaps to 3.4 and x to offsetX.
                if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.y + 0.3f < Camera.main.GetComponent<CameraScript>().offsetY - 0.6f)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 0.3f, -10);
                }
                else if (Camera.main.GetComponent<CameraScript>().CheckMap() && Camera.main.transform.position.y + 0.3f < Camera.main.GetComponent<CameraScript>().offsetY + 0.3f)
                {
                    Camera.main.transform.position = new Vector3(Camera.main.GetComponent<CameraScript>().offsetX, Camera.main.GetComponent<CameraScript>().offsetY - 0.6f, -10);
                }
            }
            //Jos ei olla pausella
            else if (!PointsScript.instance.pauseta && Input.anyKeyDown && !PointsScript.instance.Paused && direction != "DAMN")
            {
                // Starting needs a Stamina pref of at least 5, the amount MinusStamina takes
                // below; otherwise StaminaShoppi is called and the loop keeps waiting.
                if (PlayerPrefs.GetInt("Stamina") >= 5)
                {
                    PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Fadeback");
                    if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "OldBoss")
                    {
                        // In non-boss levels the camera returns to camerapospos at 0.5 units per
                        // frame, first until x matches and then until y matches. MoveTowards moves
                        // on all axes at once; Huvipuisto1 skips the y loop.
                        while (Camera.main.transform.position.x != Camera.main.GetComponent<CameraScript>().camerapospos.x)
                        {
                            yield return new WaitForSeconds(0);
                            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, Camera.main.GetComponent<CameraScript>().camerapospos, 0.5f);
                        }
                        while (Camera.main.transform.position.y != Camera.main.GetComponent<CameraScript>().camerapospos.y && handcollide.nameofscene != "Huvipuisto1")
                        {
                            yield return new WaitForSeconds(0);
                            Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, Camera.main.GetComponent<CameraScript>().camerapospos, 0.5f);
                        }
                    }

                    letsrock = true;
                }
                else
                {
                    PointsScript.instance.StaminaShoppi();
                }
            }
            yield return new WaitForSeconds(0);
        }

        // After the start press: the UI is hidden, 5 stamina is taken, and the order numbers are
        // recoloured and removed if there is a next collectible. The spawner starts if a Spawn
        // object exists.
        PointsScript.instance.QUICKHIDE();
        PointsScript.instance.store.GetComponent<FreeToPlay>().MinusStamina(5);
        if (PointsScript.instance.nextKerattava != null)
        {
            PointsScript.instance.ColoriChange();
            PointsScript.instance.RemoveNumerot();
        }
        if (GameObject.FindGameObjectWithTag("Spawn"))
        {
            GameObject.FindGameObjectWithTag("Spawn").GetComponent<SpawnPlayer>().StartSpawn();
        }
        PlayerPrefs.SetInt("startanimation", 0);
        PlayerPrefs.Save();
        // ImmortalityWait starts the movement after its 0.7 s delay and restores speed and
        // kertoin.
        StartCoroutine(ImmortalityWait());
        PointsScript.instance.ready.GetComponent<Animator>().SetTrigger("Remove");
        yield return new WaitForSeconds(0.2f);
        PointsScript.instance.grabit.SetActive(true);
        yield return new WaitForSeconds(0.6f);
        PointsScript.instance.grabit.GetComponent<Animator>().SetTrigger("Remove");
        yield return new WaitForSeconds(0.3f);
        startdyingcant = false;

        if (handcollide.nameofscene == "ChildBoss" || handcollide.nameofscene == "YoungBoss" || handcollide.nameofscene == "OldBoss")
        {
            yield return new WaitForSeconds(0.1f);
            // In boss scenes the HarakanLiikuttaja on the HeavyBallero object is started 0.1 s
            // after steering is allowed.
            GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().startit();
        }
        if (GameObject.Find("Sarjis"))
        {
            Destroy(GameObject.Find("Sarjis"));
        }
        Resources.UnloadUnusedAssets();

        // Ads are hidden from a separate coroutine half a second later.
        StartCoroutine(KohtaHideAds());

    }

    /// <summary>
    /// Waits 0.5 s, then hides the object named "Ads" and unloads unused assets.
    /// </summary>
    private IEnumerator KohtaHideAds()
    {
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("Ads").GetComponent<Ads>().Hide();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Removes this hand, the ScriptsObject, the trail's object, the SaveMe object and every
    /// SaveMe2 object. Unity delays Destroy until the end of the frame, so trailrender can still be
    /// read after Destroy(gameObject) on the first line.
    /// </summary>
    public void escape()
        {
            Destroy(gameObject);
            Destroy(GameObject.FindGameObjectWithTag("ScriptsObject"));
            Destroy(trailrender.trail.gameObject);
            Destroy(GameObject.FindGameObjectWithTag("SaveMe"));
            GameObject[] tokheit = GameObject.FindGameObjectsWithTag("SaveMe2");
            for (int i = 0; i < tokheit.Length; i++)
        {
                Destroy(tokheit[i]);
            }

            Resources.UnloadUnusedAssets();
        }
    
    /// <summary>
    /// Removes only the hand and its trail and leaves the shared objects that escape would also
    /// destroy.
    /// </summary>
    public void DestroyOnlyHandToMakeOneMore()
        {
            Destroy(gameObject);
            Destroy(trailrender.trail.gameObject);
            Resources.UnloadUnusedAssets();
        }

        private void FixedUpdate()
        {
        // Unity's null check catches a destroyed page object and fetches the camera's first
        // SpriteRenderer again.
        if (pagepage == null)
        {
            pagepage = Camera.main.GetComponentInChildren<SpriteRenderer>().gameObject;
        }
        // While moving with laskepisteita set, the distance grows once per physics step: by
        // movement.kertoin in normal levels and by 12 in boss levels. For example, 50 boss steps
        // add 600, which shows as "6". The number of steps per second depends on fixedDeltaTime,
        // which the rollback code sets to 0.025.
        if (movement.movementon == true && laskepisteita)
        {
            if (handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "OldBoss")
            {
                venypituusfloat = venypituusfloat + movement.kertoin;
            }
            else
            {
                venypituusfloat = venypituusfloat + 12;
            }

            distText.GetComponent<Text>().text = (venypituusfloat / 100f).ToString("0.##");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // While moving and not paused, the camera follows and the hand advances along its up
        // vector by speed times kertoin each frame.
        if (movement.movementon == true && PointsScript.instance.Paused == false)
        {

            if (Camera.main.GetComponent<CameraScript>().enabled)
            {
                Camera.main.GetComponent<CameraScript>().moveCamera();
            }
            gameObject.GetComponent<Transform>().Translate(transform.up * (movement.speed * movement.kertoin), Space.World);

            // The direction string and the arrow keys are both checked, so both turns can run in
            // the same frame; steering is ignored until startdyingcant is cleared.
            if (direction == "Left" || Input.GetKey(KeyCode.LeftArrow))
            {
                if (startdyingcant != true)
                {
                    movement.TurnLeft();
                }
                }

            if (direction == "Right" || Input.GetKey(KeyCode.RightArrow))
            {
                if (startdyingcant != true)
                {
                    movement.TurnRight();
                }
            }

            //Jos ei ole boss
            if (handcollide.nameofscene != "YoungBoss" && handcollide.nameofscene != "ChildBoss" && handcollide.nameofscene != "OldBoss" && movement.kertoin != 2.4f)
            {
                // In non-boss levels with kertoin other than 2.4, piirra alternates each frame, so
                // a rotation and trail vertices are recorded every second frame. Bosses and
                // kertoin 2.4 record every frame. Each push goes with one TryAddVertices call,
                // which PopStack undoes one for one.
                if (piirra == true)
                {
                    rotationstack.Push(hand.rotation);

                    trailrender.TryAddVertices();

                    trailrender.SetMesh();
                    piirra = false;
                }
                else if (piirra == false)
                {
                    piirra = true;
                }
            }
            //Jos onkin boss_*
            else
            {
                rotationstack.Push(hand.rotation);

                trailrender.TryAddVertices();

                trailrender.SetMesh();
            }

        }

        // Grabbing needs HandCollide's touchMe, no rollback in progress, grabit or the Z key, and
        // a GrabThisObject. It sets rollingback, which blocks another grab, gives the object to
        // grabber, resets kertoin to kertoin1, runs the helper order checks and then starts the
        // rewind.
        if (handcollide.touchMe == true && PointsScript.instance.Paused == false)
        {
            if (rollingback == false && deathrollingback == false && PointsScript.instance.Paused == false)
            {

                if (grabit == true || Input.GetKeyDown(KeyCode.Z))
                {
                    if (handcollide.GrabThisObject != null && rollingback == false && PointsScript.instance.Paused == false)
                    {
                        rollingback = true;

                        grabber.GrabMeTightGoodSir(handcollide.GrabThisObject);

                        movement.kertoin = movement.kertoin1;

                        //Jos on helper p??ll?
                        if (PointsScript.instance.HelpIsOn)
                        {
                            // With help on, the next collectible has its sohimiskerrat
                            // incremented. Another object with OrderNumberSkripti may have Lopeta
                            // called, depending on maximisohimiset (1 to 3), its current
                            // sohimiskerrat, its pariorderi fields and PointsScript.nextLaskuri.
                            if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>() && handcollide.GrabThisObject == PointsScript.instance.nextKerattava)
                            {
                                //Jos oikea on SOHITTU
                                handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat++;
                            }
                            else if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>() && handcollide.GrabThisObject != PointsScript.instance.nextKerattava)
                            {
                                if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().maximisohimiset == 1)
                                {
                                    // Single-poke objects: Lopeta is called when pariorderi is -99
                                    // or ahead of nextLaskuri. For example, pariorderi 7 with
                                    // nextLaskuri 5 calls it, while pariorderi 3 doesn't.
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 || handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi > PointsScript.instance.nextLaskuri)
                                    {

                                        handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                    }
                                }
                                if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().maximisohimiset == 2)
                                {
                                    //Jos sohiko
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat <= 1)
                                    {
                                        //Tarkistaa ordit
                                        if ((handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 != -99) || handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi > PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();

                                        }
                                    }
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 2)
                                    {
                                        //Tarkistaa ordit
                                        if ((handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 == -99) || handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 > PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }
                                    }
                                }
                                //Sit 3
                                if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().maximisohimiset == 3)
                                {
                                    //Jos sohiko
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat <= 1)
                                    {
                                        //Tarkistaa ordit
                                        if (((handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 != -99) && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 != -99) || handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi > PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();

                                        }
                                    }
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 2)
                                    {
                                        //Tarkistaa ordit
                                        if ((handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 != -99) || handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 > PointsScript.instance.nextLaskuri)
                                        {
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }

                                    }
                                    if (handcollide.GrabThisObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 3)
                                    {
                                        //Tarkistaa ordit
                                        if (((handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi2 == -99 && handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 == -99) || handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().pariorderi3 > PointsScript.instance.nextLaskuri))
                                        {
                                           
                                            handcollide.GrabThisObject.GetComponent<OrderNumberSkripti>().Lopeta();
                                        }

                                    }
                                }
                               
                            }
                        }
                        // The rewind starts after the order checks, whatever their outcome.
                        RollBackToPointStart();
                    }

                }
            }

            // During a grab rewind (not a death rewind), letting go of both grabit and Z drops the
            // held body early, unless the touched object or the held body has an
            // OpenSomethingScript.
            if (rollingback == true && deathrollingback == false && handcollide.GrabThisObject && !handcollide.GrabThisObject.GetComponent<OpenSomethingScript>() && grabit == false && !Input.GetKey(KeyCode.Z) && PointsScript.instance.Paused == false && grabber.rb && !grabber.rb.GetComponent<OpenSomethingScript>())
            {
                grabber.DropObject();
            }

        }

        //Jos retry nappi on pph ja ei olla pausella
        if (deathrollingback == false && retryretry == true && PointsScript.instance.Paused == false)
        {
            // The retry request is handled once: the flag is cleared, hitpoints are set to 1 and
            // HandCollide's loss rollback starts. The distance is zeroed in memory and in prefs,
            // and KokoRestart is set to 1.
            retryretry = false;
            PointsScript.instance.hitpoints = 1;
            handcollide.StartLoseRollBack(true);

            venypituusfloat = 0;
            PlayerPrefs.SetFloat("Venypituus", 0);
            PlayerPrefs.Save();

            PlayerPrefs.SetInt("KokoRestart", 1);
            PlayerPrefs.Save();

        }
    }

        /// <summary>
        /// Sets the turn speed to 3.5 and the physics step to 0.025 s (40 steps per second), stops
        /// the hand's velocity and starts the stretch-back music before the rewind coroutine runs.
        /// </summary>
        private void RollBackToPointStart()
        {
            movement.turnspeed = 3.5f;

            Time.fixedDeltaTime = 0.025f;

            movement.SetVelocityZero();

            sounds.StretchBackMusicOn();


            StartCoroutine(rollbacktopoint());
        }

        public IEnumerator rollbacktopoint()
        {
            // Every 0.02 s, PopStack removes up to HowFastRollBack entries until the stack is
            // empty. For example, 120 entries at a rate of 1 take about 120 waits (about 2.4 s),
            // and at a rate of 3 about 40 waits. One more wait follows before the drop.
            int counter = 0;
            while (counter == 0)
            {
                if (rotationstack.Count != 0)
                {
                    PopStack();
                }
                else
                {
                    counter = 1;
                }
                yield return new WaitForSeconds(0.02f);

            }
            // The grabbed object is dropped only after the stack has emptied, so it is let go at
            // the start of the path.
            grabber.DropObject();
        }


        /// <summary>
        /// Each pass keeps the camera following and removes trail vertices before rebuilding the
        /// mesh. It then restores the popped rotation and moves the hand to the first of the
        /// trail's center positions. Passes after the stack is empty do nothing.
        /// </summary>
        public void PopStack()
        {
            for (int i = 0; i < HowFastRollBack; i++)
            {
                if (rotationstack.Count != 0)
                {
                    //Teha kameran kanssa
                    if (Camera.main.GetComponent<CameraScript>().enabled)
                    {
                        Camera.main.GetComponent<CameraScript>().moveCamera();
                    }
                    trailrender.TryReverseAddVertices();

                    trailrender.SetMesh();

                hand.rotation = rotationstack.Pop();
                hand.position = trailrender.centerPositions.First.Value;

            }
            }
            
        }

        //Kuollei vissiin wait
        public void StartImmortalityWait()
        {
            // Uses the same physics step and turn speed as the rewind, and stops every coroutine
            // on this object and on HandCollide, which ends any running rewind or intro, before
            // starting ImmortalityWait.
            Time.fixedDeltaTime = 0.025f;
            movement.turnspeed = 3.5f;
            StopAllCoroutines();
            handcollide.StopAllCoroutines();
            StartCoroutine(ImmortalityWait());
        }

    public IEnumerator ImmortalityWait()
        {
        // HandCollide's DieFromWalls runs first. The stretch music stops, and both rollback flags
        // are cleared so grabbing works again; the rewind rate goes back to 1.
        handcollide.DieFromWalls();
        sounds.StretchBackMusicOff();
            rollingback = false;
            deathrollingback = false;
            HowFastRollBack = 1;
            yield return new WaitForSeconds(0.7f);
            // The music restarts only if SoundScript has an instance and its game music has
            // stopped.
            if (SoundScript.instance && SoundScript.instance.gamemusic.isPlaying == false)
            {
                SoundScript.instance.MusicOn();
            }
        //Thumbin animaatiot off
        if (handcollide.thumb.activeSelf)
        {
            // The thumb's Grab parameter is reset only while the thumb object is active.
            handcollide.thumb.GetComponent<Animator>().SetInteger("Grab", 0);
        }
        // After the 0.7 s wait the movement restarts, with speed set to the normalspeed from Start
        // or harakkamove and kertoin set back to kertoin1.
        movement.StartTheDamnThing();

            //Speedit normaa
            movement.speed = normalspeed;


            movement.kertoin = movement.kertoin1;
        }
    }
