/*
 * Runs the main menu and level-select scenes. Awake seeds default PlayerPrefs keys, sets the store
 * and daily-bonus highlights, builds a numeric player id from the device identifier and starts the
 * profile coroutine, which waits on the shared ScoreStore before hiding the blocker. Player names
 * reach the server through Postaa and PostName, which retry failed requests and then either attach
 * FreeToPlay or fall back to an offline score entry. The scene-opening methods each play the first
 * page sound, fire the camera's PageChange trigger and load their scene 0.56 seconds later. The
 * store button fetches power data and races that request against a four-second timeout through the
 * shared avautuu flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Runtime.InteropServices;
using System.IO;
using System;


public class MenuManager : MonoBehaviour
{
    #region Public Variables
    /// <summary>
    /// Overlay that stays active while the menu loads; it is switched off 0.5 seconds after the
    /// profile coroutine or the offline fallback in PostName finishes.
    /// </summary>
    public GameObject blokkaaja;
    /// <summary>
    /// Music object that is looked up by name in Awake; its first child is switched on and made
    /// louder when it is inactive.
    /// </summary>
    public GameObject menumusic;
    public GameObject pagevaihtaja;
    /// <summary>
    /// Only element 0 is played in this class, so the array needs at least one entry that has an
    /// AudioSource.
    /// </summary>
    public GameObject[] pageSounds;
    public GameObject FBIndicator;
    public Image ProfilePicture;
    /// <summary>
    /// Reassigned in Awake to the object tagged PicStorage; its FreeToPlay, ScoreStore,
    /// DontDestroy, GetPlayerScores and Image components hold the player data this class reads and
    /// writes.
    /// </summary>
    public GameObject ProfilePicStorage;
    #endregion

    #region Private Variables
    /// <summary>
    /// Line shown under the player name in FBIndicator; chosen from the Language preference in
    /// Awake and left null for any other language value.
    /// </summary>
    private string FBTEKSTITYS;
    /// <summary>
    /// Numeric player id built from the device identifier in Awake; it stays 0 when the identifier
    /// has no digits.
    /// </summary>
    public long koodi;
    private bool laitapois = false;
    /// <summary>
    /// Failed PostName attempts so far; it is never reset, so the retries are capped for the
    /// lifetime of this component.
    /// </summary>
    private int laskuri;
    /// <summary>
    /// Friend ids handed to ScoreStore.AddFriends.
    /// </summary>
    public List<string> IDT;
    private string fbName;
    /// <summary>
    /// True while a store request is pending; CheckAndOpen and palautuslaskuri both check it, and
    /// whichever of them clears it first decides the outcome.
    /// </summary>
    private bool avautuu = false;
    #endregion

    [DllImport("gangaOnlineUnityHelper")]
    private static extern void exit(System.IntPtr context, string gameObject, string listener);

    /// <summary>
    /// It only goes into the MD5 input in PostName and is never placed in the URL itself.
    /// </summary>
    string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server  

    #region Server Scripts
    string addPlayerURL = "http://game-server.example/addplayer2.php?"; //be sure to add a ? to your url

    /// <summary>
    /// This request carries only the id, with no name and no hash.
    /// </summary>
    string powerurl = "http://game-server.example/addpowers.php?";
    #endregion
    #region UniversalScripts



    /// <summary>
    /// On every MainMenu frame, copies FreeToPlay.koliket into the CText label once PostName or the
    /// fallback has added that component.
    /// </summary>
    private void Update()
    {
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            if (!laitapois && ProfilePicStorage.GetComponent<FreeToPlay>())
            {
                GameObject.Find("CText").GetComponent<Text>().text = ProfilePicStorage.GetComponent<FreeToPlay>().koliket.ToString();
            }
        }

    }
    /// <summary>
    /// Startup order matters: ProfilePicStorage must be reassigned and koodi derived before the
    /// profile coroutine starts, because that coroutine reads both.
    /// </summary>
    private void Awake()
    {
       
        #region FirstTime
        // First-run defaults; a key that is missing would otherwise read as 0 from GetInt.
        if (!PlayerPrefs.HasKey("JokuPackBoolean"))
        {
            PlayerPrefs.SetInt("JokuPackBoolean", 0);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetInt("Language", 1);
        }
        #endregion

        #region UI

        // The store dot hides only when all five pack flags equal 1; a pack key that was never set
        // reads as 0 and keeps the dot visible.
        if (PlayerPrefs.GetInt("FirstPackBoolean") == 1 &&
          PlayerPrefs.GetInt("SecondPackBoolean") == 1 &&
          PlayerPrefs.GetInt("ThirdPackBoolean") == 1 &&
          PlayerPrefs.GetInt("FourthPackBoolean") == 1 &&
          PlayerPrefs.GetInt("FifthPackBoolean") == 1)
        {
            if (GameObject.Find("StoreDot"))
            {
                GameObject.Find("StoreDot").SetActive(false);
            }
        }




        if (PlayerPrefs.HasKey("DailyDay"))
        {
            // DateTime.Parse throws a FormatException if the stored string is not a date, which
            // would stop the rest of Awake.
            DateTime time = DateTime.Parse(PlayerPrefs.GetString("DailyDay"));
            TimeSpan difference = DateTime.Now - time;

            // Days counts whole elapsed days, e.g. stored 20:00 and now 08:00 the next day gives
            // 12 hours, Days 0, so the glow stays hidden.
            if (difference.Days < 1)
            {
                if (GameObject.Find("hehku"))
                {
                    GameObject.Find("hehku").GetComponent<Image>().enabled = false;
                }
            }
            else
            {
                if (GameObject.Find("hehku"))
                {
                    GameObject.Find("hehku").GetComponent<Image>().enabled = true;
                }
            }
        }

        #endregion
        // Needs an object named Ads with an Ads component in the scene; otherwise Find returns
        // null and Awake throws here.
        GameObject.Find("Ads").GetComponent<Ads>().RequestInterstitial();
        //Jos levelselect keyta ei ole, se tullaan luomaan ja ladatessa Nolla on.
        if (!PlayerPrefs.HasKey("levelselect"))
        {
            PlayerPrefs.SetInt("levelselect", 0);
            PlayerPrefs.Save();
        }


        if (PlayerPrefs.HasKey("startanimation"))
        {
            if (PlayerPrefs.GetInt("startanimation") == -1)
            {
                PlayerPrefs.SetInt("startanimation", 1);
                PlayerPrefs.Save();
            }
        }
        #region Sillakin
        // Language 1 is the default seeded above; the values 2 and 3 share one branch.
        if (PlayerPrefs.GetInt("Language") == 1)
        {
            FBTEKSTITYS = "something";
        }
        else if (PlayerPrefs.GetInt("Language") == 2 || PlayerPrefs.GetInt("Language") == 3)
        {
            FBTEKSTITYS = "something";
        }
        else if (PlayerPrefs.GetInt("Language") == 4)
        {
            FBTEKSTITYS = "something";
        }
        #endregion
        if (pagevaihtaja)
        {
            pagevaihtaja.GetComponent<SpriteRenderer>().enabled = true;
        }




        // When a second PicStorage object exists, the one at index 1 is destroyed, so only one is
        // meant to remain.
        if (GameObject.FindGameObjectsWithTag("PicStorage").Length > 1)
        {
            Destroy(GameObject.FindGameObjectsWithTag("PicStorage")[1]);
        }

        ProfilePicStorage = GameObject.FindGameObjectWithTag("PicStorage");
        // Frees assets that nothing references anymore, e.g. those left over from the previous
        // scene.
        Resources.UnloadUnusedAssets();
        if (FBIndicator != null)
        {
            // Keeps only the digits of the device identifier, e.g. "a1b2c3" becomes "123", giving
            // koodi 123.
            string unip = SystemInfo.deviceUniqueIdentifier;
            Regex rgx = new Regex("[^0-9]+");
            string luku = rgx.Replace(unip, "");
            // At most 18 digits are kept because any 18-digit number fits in a long, whose maximum
            // has 19 digits.
            if (luku.Length > 18)
            {
                luku = luku.Substring(0, 18);
            }
            // If no digits remain, TryParse fails and sets koodi to 0.
            long.TryParse(luku, out koodi);
            StartCoroutine(getProfilePictureNOFACEBOOK());
        }


        if (GameObject.Find("MenuMusic"))
        {
            menumusic = GameObject.Find("MenuMusic");
        }
        // If the music's first child is inactive, it is switched on and its volume is raised.
        if (!menumusic.transform.GetChild(0).gameObject.activeSelf)
        {
            menumusic.transform.GetChild(0).gameObject.SetActive(true);
            // Dividing by 0.015625 multiplies the volume by 64, e.g. 0.01 becomes 0.64.
            menumusic.GetComponentInChildren<AudioSource>().volume /= 0.015625f;
        }
        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();


    }

    /// <summary>
    /// Every call starts a new PostName coroutine; PostName calls this again itself when it
    /// retries.
    /// </summary>
    public void Postaa(string nimi, long id)
    {

        StartCoroutine(PostName(nimi, id));

    }

    #endregion

    #region Server Scripts
    /// <summary>
    /// Sends two GET requests one after the other, and treats the attempt as a success only when
    /// both return without error.
    /// </summary>
    IEnumerator PostName(string name, long id)
    {

        // The hash covers the name, the decimal id and the secret key, in that order, so the
        // server can rebuild it from the same three values.
        string hash = MD5Test.Md5Sum(name + id + secretKey);

        // Only the name is URL-escaped; the id is digits only, so it can go into the query string
        // as it is.
        string post_url = addPlayerURL + "name=" + WWW.EscapeURL(name) + "&id=" + id + "&hash=" + hash;


        string post_url2 = powerurl + "id=" + id;



        // Post the URL to the site and create a download object to get the result.
        WWW hs_post = new WWW(post_url);
        yield return hs_post; // Wait until the download is done


        // This request is sent only after the first one has finished.
        WWW hs_kosto = new WWW(post_url2);
        yield return hs_kosto;


        //Success!
        if (string.IsNullOrEmpty(hs_post.error) && string.IsNullOrEmpty(hs_kosto.error))
        {
            ProfilePicStorage.GetComponent<GetPlayerScores>().GetPlayerScoret(id);
            ProfilePicStorage.AddComponent<FreeToPlay>();

           

        }//Failure!
        else if(!String.IsNullOrEmpty(hs_post.error) || !String.IsNullOrEmpty(hs_kosto.error))
        {
            // Retries up to five times, one second apart. The new coroutine runs synchronously
            // until it yields on its own request, so laskuri is increased before that retry can
            // fail.
            if (laskuri < 5)
            {
                yield return new WaitForSeconds(1.0f);
                Postaa(name, id);
                laskuri += 1;
                // This coroutine ends here; the one started by Postaa carries on with the retry.
                yield break;

            }
            // After the fifth retry fails, laskuri is 5, and while Login.FB.IsLoggedIn is false
            // the menu opens offline.
            if (laskuri == 5 && !Login.FB.IsLoggedIn)
            {

                if (GameObject.Find("NoInternetPopUp"))
                {
                    GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
                }
                

                // Offline fallback: adds FreeToPlay, plays the page sound and animation, builds a
                // local score entry from fbName and koodi, then removes the blocker.
                ProfilePicStorage.AddComponent<FreeToPlay>();
                pageSounds[0].GetComponent<AudioSource>().Play();
                pagevaihtaja.GetComponent<Animator>().enabled = true;
                ProfilePicStorage.GetComponent<ScoreStore>().MakeOnFly(fbName, koodi);
                yield return new WaitForSeconds(0.5f);
                blokkaaja.SetActive(false);
            }
        }

    }
    IEnumerator GetLVL()
    {

        yield return new WaitForEndOfFrame();

    }
    #endregion
    #region FB Scripts
    /// <summary>
    /// On the first visit the storage object has no Image: one is added, the name flow runs and the
    /// menu sprite is copied in. On later visits the stored name and sprite are put back on screen.
    /// After that it waits for the scores, fills the main-menu ranking and reveals the menu.
    /// </summary>
    IEnumerator getProfilePictureNOFACEBOOK()
    {
        if (ProfilePicStorage && !ProfilePicStorage.GetComponent<UnityEngine.UI.Image>())
        {
            ProfilePicStorage.AddComponent<UnityEngine.UI.Image>();

            MakeNameUp();

            ProfilePicStorage.GetComponent<UnityEngine.UI.Image>().sprite = ProfilePicture.sprite;
        }
        else if (ProfilePicStorage && ProfilePicStorage.GetComponent<UnityEngine.UI.Image>())
        {
            FBIndicator.GetComponent<Text>().text = ProfilePicStorage.GetComponent<DontDestroy>().nimi + "\n" + FBTEKSTITYS;
            ProfilePicture.sprite = ProfilePicStorage.GetComponent<UnityEngine.UI.Image>().sprite;
        }


        // Polls every 0.1 seconds for as long as MyInfo is empty, with no upper limit.
        while (ProfilePicStorage.GetComponent<ScoreStore>().MyInfo.Length == 0)
        {
            yield return new WaitForSeconds(0.1f);
        }


        // Needs at least three MyInfo entries; entry 2 goes through float.Parse, which throws on
        // text that is not a number.
        GameObject.Find("Top1").GetComponent<FriendLevelRanking>().BuildUpOnMainMenu(ProfilePicStorage.GetComponent<ScoreStore>().MyInfo[0], ProfilePicStorage.GetComponent<ScoreStore>().MyInfo[1], float.Parse(ProfilePicStorage.GetComponent<ScoreStore>().MyInfo[2]));



        // Sets Top2 and Top3 to opaque black.
        GameObject.Find("Top2").GetComponent<Image>().color = new Color(0, 0, 0, 1);


        GameObject.Find("Top3").GetComponent<Image>().color = new Color(0, 0, 0, 1);

        pageSounds[0].GetComponent<AudioSource>().Play();
        pagevaihtaja.GetComponent<Animator>().enabled = true;

        yield return new WaitForSeconds(0.5f);
        blokkaaja.SetActive(false);


        print("Göö");

    }

    /// <summary>
    /// Same flow as the coroutine above, except that the sprite is downloaded and the ranking is
    /// built through GimmeTopThree between two 0.25-second waits.
    /// </summary>
    IEnumerator getProfilePicture()
    {

        if (ProfilePicStorage && !ProfilePicStorage.GetComponent<UnityEngine.UI.Image>())
        {
            ProfilePicStorage.AddComponent<UnityEngine.UI.Image>();
            string stringToDownload = "https";
            WWW url = null;
            url = new WWW(stringToDownload);


            yield return url;
            // Makes a sprite from the whole texture, with its pivot at the bottom-left corner.
            Sprite sprite = Sprite.Create(url.texture, new Rect(0, 0, url.texture.width, url.texture.height), new Vector2(0, 0));

            ProfilePicture.sprite = sprite;
            ProfilePicStorage.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
        }
        else if (ProfilePicStorage && ProfilePicStorage.GetComponent<UnityEngine.UI.Image>())
        {
            FBIndicator.GetComponent<Text>().text = ProfilePicStorage.GetComponent<DontDestroy>().nimi;
            ProfilePicture.sprite = ProfilePicStorage.GetComponent<UnityEngine.UI.Image>().sprite;
        }
        while (ProfilePicStorage.GetComponent<ScoreStore>().MyInfo.Length == 0)
        {
            yield return new WaitForSeconds(0.1f);
        }

        pageSounds[0].GetComponent<AudioSource>().Play();
        pagevaihtaja.GetComponent<Animator>().enabled = true;


        yield return new WaitForSeconds(0.25f);
        ProfilePicStorage.GetComponent<ScoreStore>().GimmeTopThree();
        yield return new WaitForSeconds(0.25f);
        blokkaaja.SetActive(false);

    }
    private void HaeKaverit()
    {
        List<object> scoretable = new List<object>();
        for (int i = 0; i < scoretable.Count; i++)
        {
            Dictionary<string, object> entry = scoretable[i] as Dictionary<string, object>;
            string id = entry["id"].ToString();
            IDT.Add(id);
        }
        // IDT is passed on only when a storage object exists.
        if (ProfilePicStorage)
        {
            ProfilePicStorage.GetComponent<ScoreStore>().AddFriends(IDT);
        }

    }

    /// <summary>
    /// Hides the blocker after the same 0.5-second delay the profile coroutines use.
    /// </summary>
    private IEnumerator PoistaBlokkaaja()
    {
        yield return new WaitForSeconds(0.5f);
        blokkaaja.SetActive(false);
    }
    #endregion
    /// <summary>
    /// With no saved nickname it opens the NameChooser, and TimeToFinishName finishes the flow.
    /// With a saved nickname it shows that name and posts it right away.
    /// </summary>
    private void MakeNameUp()
    {


        if (!PlayerPrefs.HasKey("nimimerkki"))
        {
            GameObject.Find("NameChooser").GetComponent<Animator>().SetTrigger("getu");
        }
        else if (PlayerPrefs.HasKey("nimimerkki"))
        {
            fbName = PlayerPrefs.GetString("nimimerkki");
            ProfilePicStorage.GetComponent<DontDestroy>().nimi = fbName;
            FBIndicator.GetComponent<Text>().text = ProfilePicStorage.GetComponent<DontDestroy>().nimi + "\n" + FBTEKSTITYS;
            Postaa(fbName, koodi);

        }




    }
    /// <summary>
    /// Reads the first object named Text, saves it as the nickname, shows it and posts it under
    /// koodi.
    /// </summary>
    public void TimeToFinishName()
    {
        fbName = GameObject.Find("Text").GetComponent<Text>().text;
        PlayerPrefs.SetString("nimimerkki", fbName);
        PlayerPrefs.Save();
        ProfilePicStorage.GetComponent<DontDestroy>().nimi = fbName;
        FBIndicator.GetComponent<Text>().text = ProfilePicStorage.GetComponent<DontDestroy>().nimi + "\n" + FBTEKSTITYS;
        Postaa(fbName, koodi);
    }
    /// <summary>
    /// Only updates the name shown on screen; nothing is saved and nothing is posted. If no Text
    /// object exists, the previous fbName is shown again.
    /// </summary>
    public void ChangeNameOnScreen()
    {
        if (GameObject.Find("Text"))
        {
            fbName = GameObject.Find("Text").GetComponent<Text>().text;
        }

        ProfilePicStorage.GetComponent<DontDestroy>().nimi = fbName;
        FBIndicator.GetComponent<Text>().text = ProfilePicStorage.GetComponent<DontDestroy>().nimi + "\n" + FBTEKSTITYS;
    }

    #region Uni lataus
    /// <summary>
    /// After ten seconds with no score data, it logs out, saves the Failattiin flag, destroys the
    /// menu music and goes back to the title screen.
    /// </summary>
    private IEnumerator BackUpCheck()
    {
        yield return new WaitForSeconds(10.0f);
        if (ProfilePicStorage.GetComponent<ScoreStore>().MyInfo.Length == 0)
        {
            //Vaihetaan kohdalleen koska yhteys on hävinnyt yllättäen!
            Login.FB.LogOut();
            PlayerPrefs.SetInt("Failattiin", 1);
            PlayerPrefs.Save();
            Destroy(GameObject.Find("MenuMusic"));
            SceneManager.LoadScene("TitleScreen");
        }
    }

    /// <summary>
    /// A timeScale of 0 also stops every WaitForSeconds in this class, so pending transitions and
    /// timeouts go on only after the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {

        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    #endregion
    #region Lade Scenet
    /// <summary>
    /// Button entry point; the public method only starts the coroutine, which does the work.
    /// </summary>
    public void BackToMenul()
    {
        StartCoroutine(BackToMenuJuul());
    }

    /// <summary>
    /// The 0.56-second wait comes between the PageChange trigger and the load, so the sound and the
    /// animation start before the scene is replaced; the load then ends this coroutine with its
    /// object.
    /// </summary>
    private IEnumerator BackToMenuJuul()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("MainMenu");
    }

    public void OpenLevelSelectSevenTo()
    {
        StartCoroutine(OpenLevelSelectSevenToTwelve());
    }

    /// <summary>
    /// Follows the same pattern as BackToMenuJuul. Each scene name must match a scene in the build
    /// settings, or LoadScene fails.
    /// </summary>
    private IEnumerator OpenLevelSelectSevenToTwelve()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels7-12");
    }


    public void OpenLevelSelectThirteenTo()
    {
        StartCoroutine(OpenLevelSelectThirteenToEighteen());
    }

    IEnumerator OpenLevelSelectThirteenToEighteen()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels13-18");
    }

    public void OpenLevelSelectTwentyTo()
    {
        StartCoroutine(OpenLevelSelectTwentyToTwentyFive());
    }

    IEnumerator OpenLevelSelectTwentyToTwentyFive()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels20-25");
    }

    public void OpenLevelSelectTwentySixTo()
    {
        StartCoroutine(OpenLevelSelectTwentySixToThirtyOne());
    }

    IEnumerator OpenLevelSelectTwentySixToThirtyOne()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels26-31");
    }


    public void OpenLevelSelectThirtyTo()
    {
        StartCoroutine(OpenLevelSelectThirtyToThirtyFive());
    }

    IEnumerator OpenLevelSelectThirtyToThirtyFive()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels30-35");
    }


    public void OpenLevelSelectThirtySevenTo()
    {
        StartCoroutine(OpenLevelSelectThirtySevenToFortyTwo());
    }

    IEnumerator OpenLevelSelectThirtySevenToFortyTwo()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels37-42");
    }


    public void OpenLevelSelectFortyThreeTo()
    {
        StartCoroutine(OpenLevelSelectFortyThreeToFortyFive());
    }

    IEnumerator OpenLevelSelectFortyThreeToFortyFive()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels43-45");
    }
    public void OpenLevelSelectEAEndScreen()
    {
        StartCoroutine(OpenLevelSelectEAEnd());
    }

    IEnumerator OpenLevelSelectEAEnd()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("LevelsEAEnd");
    }


    //OTHER MENUS

    public void OpenOptions()
    {
        StartCoroutine(GoToOptionsJuu());
    }

    /// <summary>
    /// Fires the trigger before the sound; both happen in the same frame, so the order makes no
    /// difference here.
    /// </summary>
    IEnumerator GoToOptionsJuu()
    {
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        pageSounds[0].GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Options");
    }

    public void OpenRanking()
    {
        StartCoroutine(GoToRankingJuu());
    }

    IEnumerator GoToRankingJuu()
    {
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        pageSounds[0].GetComponent<AudioSource>().Play();


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Ranking");
    }


    public void OpenLevelSelectOneTo()
    {
        StartCoroutine(OpenLevelSelectOneToSix());
    }

    IEnumerator OpenLevelSelectOneToSix()
    {
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        pageSounds[0].GetComponent<AudioSource>().Play();


        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Levels1-6");
    }

    public void OpenEnd()
    {
        StartCoroutine(GoToEndJuu());
    }

    IEnumerator GoToEndJuu()
    {
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        pageSounds[0].GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("EndScreen");
    }


    //LEVELS

    public void LoadLevelOne()
    {
        // Each level button passes a scene name to GoToLevel, and the transition and delay are
        // shared there.
        StartCoroutine(GoToLevel("Baby1"));
    }
    public void LoadLevelTwo()
    {
        StartCoroutine(GoToLevel("Baby2"));
    }
    public void LoadLevelThree()
    {
        StartCoroutine(GoToLevel("Baby3"));
    }
    public void LoadLevelFour()
    {
        StartCoroutine(GoToLevel("Olohuone1"));
    }
    public void LoadLevelFive()
    {
        StartCoroutine(GoToLevel("Olohuone2"));
    }
    public void LoadLevelSix()
    {
        StartCoroutine(GoToLevel("Olohuone3"));
    }

    //SECOND WORLD

    public void LoadLevelSeven()
    {
        StartCoroutine(GoToLevel("Rattaissa1"));
    }

    public void LoadLevelEight()
    {
        StartCoroutine(GoToLevel("Rattaissa2"));
    }

    public void LoadLevelNine()
    {
        StartCoroutine(GoToLevel("Rattaissa3"));
    }

    public void LoadLevelTen()
    {
        StartCoroutine(GoToLevel("Mummola1Part1"));
    }

    public void LoadLevelEleven()
    {
        StartCoroutine(GoToLevel("AtticChild"));
    }

    public void LoadLevelTwelve()
    {
        StartCoroutine(GoToLevel("MummolaNavetta"));
    }

    //THIRD WORLD
    public void LoadLevelThirteen()
    {
        StartCoroutine(GoToLevel("Huvipuisto1"));
    }

    public void LoadLevelFourteen()
    {
        StartCoroutine(GoToLevel("Huvipuisto2"));
    }

    public void LoadLevelFifteen()
    {
        StartCoroutine(GoToLevel("Huvipuisto3"));
    }

    public void LoadLevelSixteen()
    {
        StartCoroutine(GoToLevel("Treehouse1"));
    }

    public void LoadLevelSeventeen()
    {
        StartCoroutine(GoToLevel("Treehouse2"));
    }

    public void LoadLevelEighteen()
    {
        StartCoroutine(GoToLevel("Treehouse3"));
    }

    public void LoadLevelNineteen()
    {
        StartCoroutine(GoToLevel("ChildBoss"));
    }

    public void LoadLevelSmoothie()
    {
        StartCoroutine(GoToLevel("DemoSmoothie"));
    }

    /// <summary>
    /// Loads the same scene as LoadLevelBicycleOne.
    /// </summary>
    public void LoadLevelBicycle()
    {
        StartCoroutine(GoToLevel("Bicycle1"));
    }

    public void LoadLevelShowcase()
    {
        StartCoroutine(GoToLevel("PuzzleTest2"));
    }

    //World5

    public void LoadLevelSchoolOne()
    {
        StartCoroutine(GoToLevel("School1"));
    }

    public void LoadLevelSchoolTwo()
    {
        StartCoroutine(GoToLevel("School2"));
    }

    public void LoadLevelShchoolThree()
    {
        StartCoroutine(GoToLevel("School3"));
    }

    public void LoadLevelBicycleOne()
    {
        StartCoroutine(GoToLevel("Bicycle1"));
    }

    public void LoadLevelBicycleTwo()
    {
        StartCoroutine(GoToLevel("Bicycle2"));
    }

    public void LoadLevelBicycleThree()
    {
        StartCoroutine(GoToLevel("Bicycle3"));
    }

    public void LoadLevelCinemaOne()
    {
        StartCoroutine(GoToLevel("Cinema1"));
    }

    public void LoadLevelCinemaTwo()
    {
        StartCoroutine(GoToLevel("Cinema2"));
    }
    //New World

    public void LoadLevelTwentyEight()
    {
        StartCoroutine(GoToLevel("Sewer1"));
    }

    public void LoadLevelTwentyNine()
    {
        StartCoroutine(GoToLevel("Sewer2"));
    }

    public void LoadLevelThirty()
    {
        StartCoroutine(GoToLevel("Party1"));
    }

    public void LoadLevelThirtyOne()
    {
        StartCoroutine(GoToLevel("Party2"));
    }

    public void LoadLevelThirtyTwo()
    {
        StartCoroutine(GoToLevel("Party3"));
    }

    public void LoadLevelThirtyThree()
    {
        StartCoroutine(GoToLevel("YoungBoss"));
    }

    public void LoadLevelFortyFive()
    {
        StartCoroutine(GoToLevel("OldBoss"));
    }
    //EA World
    public void LoadLevelThirtyFour()
    {
        StartCoroutine(GoToLevel("Work1"));
    }

    public void LoadLevelThirtyFive()
    {
        StartCoroutine(GoToLevel("Work2"));
    }

    public void LoadLevelThirtySix()
    {
        StartCoroutine(GoToLevel("Work3"));
    }

    public void LoadLevelThirtySeven()
    {
        StartCoroutine(GoToLevel("Holidays1"));
    }

    public void LoadLevelThirtyEight()
    {
        StartCoroutine(GoToLevel("Holidays2"));
    }

    public void LoadLevelThirtyNine()
    {
        StartCoroutine(GoToLevel("Holidays3"));
    }

    public void LoadLevelForty()
    {
        StartCoroutine(GoToLevel("Dementia1"));
    }

    public void LoadLevelFortyOne()
    {
        StartCoroutine(GoToLevel("Dementia2"));
    }

    public void LoadLevelFortyTwo()
    {
        StartCoroutine(GoToLevel("Dementia3"));
    }

    public void LoadLevelFortyThree()
    {
        StartCoroutine(GoToLevel("Eldercare1"));
    }

    public void LoadLevelFortyFour()
    {
        StartCoroutine(GoToLevel("Eldercare2"));
    }

    /// <summary>
    /// Waits twice for 0.28 seconds, 0.56 seconds in total, the same delay the other transitions
    /// use.
    /// </summary>
    private IEnumerator GoToLevel(string levelname)
    {
        menumusic = GameObject.Find("MenuMusic");

        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");

        yield return new WaitForSeconds(0.28f);

        yield return new WaitForSeconds(0.28f);


        SceneManager.LoadScene(levelname);
    }

    #endregion
    #region staminaScripts
    public void StaminaMenu()
    {
        // The popup opens only if none is open yet and Stamina is below 50; a Stamina key that was
        // never set reads as 0, so the popup appears.
        if (!GameObject.Find("NoStaminaPopUp") && PlayerPrefs.GetInt("Stamina") < 50)
        {
            GameObject varoitus = Instantiate(Resources.Load("Prefabs/NoStaminaPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
            // Renaming drops the "(Clone)" suffix so the Find above spots this instance next time.
            varoitus.name = "NoStaminaPopUp";
            varoitus.GetComponent<Animator>().SetTrigger("getu");

        }
    }
    #endregion

    #region Storyframe
    /// <summary>
    /// The button is disabled first so a second tap cannot start the card animation twice.
    /// </summary>
    public void DailyBonus()
    {
        GameObject.Find("DailyBonus").GetComponent<Button>().enabled = false;

        GameObject.Find("DailyBonusKortti").GetComponent<Animator>().enabled = true;
        GameObject.Find("DailyBonusKortti").GetComponent<Animator>().SetTrigger("getu");
        // KatsoPaiva runs on the card right after its animation is triggered.
        GameObject.Find("DailyBonusKortti").GetComponent<DailyScript>().KatsoPaiva();

    }
    #endregion

    #region StoreScript


    //CODE TO FIRST LOAD

    public void OpenShop()
    {
        // The button stays disabled while the request is pending; it is enabled again on an error,
        // on the timeout, or when a popup already exists.
        GameObject.Find("StoreButton").GetComponent<Button>().interactable = false;

        StartCoroutine(CheckAndOpen());
    }

    private IEnumerator CheckAndOpen()
    {

        if (!GameObject.Find("StorePopUp"))
        {
            avautuu = true;
            // Starts the four-second timeout next to the request; both coroutines share avautuu.
            StartCoroutine(palautuslaskuri());
            string jeesus = "http://game-server.example/getpowers.php";
            WWWForm form = new WWWForm();
            // Needs the FreeToPlay component that PostName or its fallback adds; element 0 of
            // PowerArray is the player id.
            string id = ProfilePicStorage.GetComponent<FreeToPlay>().PowerArray[0];
            form.AddField("playerID", id);
            WWW hs_post = new WWW(jeesus, form);
            yield return hs_post; // Wait until the download is done
            if (string.IsNullOrEmpty(hs_post.error))
            {
                // If the timeout has already cleared the flag, the reply is ignored, and
                // palautuslaskuri has already enabled the button again.
                if (avautuu)
                {
                    avautuu = false;
                    // The reply is split on ':'; entry 0 is reduced to digits and entry 1 becomes
                    // koliket, e.g. "12x:45" gives id "12" and 45 coins. int.Parse throws if entry
                    // 1 is not a number.
                    ProfilePicStorage.GetComponent<FreeToPlay>().PowerArray = hs_post.text.Split(':');
                    ProfilePicStorage.GetComponent<FreeToPlay>().PowerArray[0] = Regex.Replace(ProfilePicStorage.GetComponent<FreeToPlay>().PowerArray[0], "[^0-9]+", "");
                    ProfilePicStorage.GetComponent<FreeToPlay>().koliket = int.Parse(ProfilePicStorage.GetComponent<FreeToPlay>().PowerArray[1]);
                    if (SceneManager.GetActiveScene().name == "MainMenu")
                    {
                        GameObject.Find("CText").GetComponent<Text>().text = ProfilePicStorage.GetComponent<FreeToPlay>().koliket.ToString();
                    }


                    // The popup is created under ForShop and renamed so that the StorePopUp check
                    // above finds it next time.
                    GameObject varoitus = Instantiate(Resources.Load("Prefabs/StorePopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
                    varoitus.name = "StorePopUp";

                    varoitus.GetComponent<Animator>().SetTrigger("getu");
                }
            }
            else
            {
                // Clearing the flag here stops the timeout from acting a second time.
                avautuu = false;
                GameObject.Find("StoreButton").GetComponent<Button>().interactable = true;
                if (GameObject.Find("NoInternetPopUp"))
                {
                    GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
                }
            }



        }
        else
        {
            GameObject.Find("StoreButton").GetComponent<Button>().interactable = true;


        }

    }

    /// <summary>
    /// Runs when the store reply takes longer than four seconds: it clears the flag, enables the
    /// button again and shows the no-internet popup if there is one.
    /// </summary>
    private IEnumerator palautuslaskuri()
    {
        yield return new WaitForSeconds(4.0f);
        if (avautuu)
        {
            avautuu = false;
            GameObject.Find("StoreButton").GetComponent<Button>().interactable = true;
            if (GameObject.Find("NoInternetPopUp"))
            {
                GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
            }
        }
    }

    #endregion
}
