/*
 * Shows the six powerup counts held in the shared FreeToPlay.PowerArray, lets the player spend one
 * during play, and opens the shop when a count reads "0". The instance that calls PoppaaAktivaatio
 * fetches fresh values from the server with a 4.5 s timeout. It then creates a second instance as
 * the "Aktivointikanava" panel and fills its texts through paivita. On that panel, ValitsePowerUp
 * activates a slot at once, or, when PointsScript already holds an active powerup, waits on
 * saavaihtaa first. ActivatePowerUp sends the lowered counts to the server and writes the new
 * count into PowerArray only after the request succeeds. PowerArray index 0 is parsed as the id, 1
 * as coins, and 2 to 7 as the six counts shown by t1 to t6.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
/// <summary>
/// Objects such as B1 to B6, StorePopUp, ScoreBoard, ChangePopUp and Canvas are found by name with
/// GameObject.Find, which only returns active objects. They must be active and carry exactly these
/// names, or the calls on their components throw.
/// </summary>
public class Powerupkauppa : MonoBehaviour
{
    /// <summary>
    /// t1 to t6 mirror PowerArray[2] to [7], and slots 1 to 6. Their text, compared against "0",
    /// decides whether a slot is activated or the shop opens, so paivita must fill them before
    /// ValitsePowerUp runs.
    /// </summary>
    public Text t1;
    public Text t2;
    public Text t3;
    public Text t4;
    public Text t5;
    public Text t6;
    /// <summary>
    /// Found by the PicStorage tag. starttaile replaces its PowerArray as a whole, and
    /// ActivatePowerUp edits one slot of it. While it is null, PoppaaAktivaatio does nothing.
    /// </summary>
    private FreeToPlay free;
    /// <summary>
    /// Slot 1 to 6 the player chose while its count read "0"; StarttaaOsto later activates this
    /// slot. It stays 0 until such a choice is made.
    /// </summary>
    public int MitaKaivataan;
    /// <summary>
    /// Set when starttaile sends its request. The success path of starttaile and the timer in
    /// palautuslaskuri each check and clear it, so only the first of those two acts on a request.
    /// </summary>
    private bool avautuu = false;
    /// <summary>
    /// Gate for kekkuulio, which ValitsePowerUp sets to false. Nothing in this class sets it back
    /// to true, so only writes to this public field from outside can release the waiting choice.
    /// </summary>
    public bool saavaihtaa = true;
    void Awake()
    {
        //If no FreeToPlay exists in scene skip next if sentence
        if (GameObject.FindGameObjectWithTag("PicStorage"))
            free = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>();
    }
    /// <summary>
    /// Closes this panel: the "godo" trigger plays, and the object is destroyed 0.5 s later, which
    /// gives the animation that long.
    /// </summary>
    public void GoDownDown()
    {
        // Closing here and refreshing in paivita both store 0 under this key and save straight
        // away instead of waiting for the application to quit.
        PlayerPrefs.SetInt("firsttimebutton", 0);
        PlayerPrefs.Save();
        // The glow image is hidden only outside MainMenu.
        if (GameObject.Find("hehku"))
            if (SceneManager.GetActiveScene().name != "MainMenu")
                GameObject.Find("hehku").GetComponent<Image>().enabled = false;
        GetComponent<Animator>().SetTrigger("godo");
        // Renaming takes the closing panel out of the name check in PoppaaAktivaatio, so a new
        // panel can open during the 0.5 s before destruction.
        gameObject.name = "DiesSoon";
        Destroy(gameObject, 0.5f);
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Closes the panel without spending anything. During play it also calls
    /// PointsScript.NextSceneGo; in MainMenu the panel only closes.
    /// </summary>
    public void WithoutPower ()
    {
		if (SceneManager.GetActiveScene().name != "MainMenu"){
			GoDownDown();
			PointsScript.instance.NextSceneGo();
        }
		else{
			GoDownDown();
		}
    }
    /// <summary>
    /// Reads PowerArray[2] to [7] directly, so PowerArray must hold at least eight elements or this
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void paivita()
    {
        //Set the texts equal to saved powerups
        t1.text = free.PowerArray[2];
        t2.text = free.PowerArray[3];
        t3.text = free.PowerArray[4];
        t4.text = free.PowerArray[5];
        t5.text = free.PowerArray[6];
        t6.text = free.PowerArray[7];
        PlayerPrefs.SetInt("firsttimebutton", 0);
        PlayerPrefs.Save();
        //If amount is more than zero, change color
        if (t1.text != "0")
        {
            // A count other than "0" turns its text yellow (1, 1, 0); a "0" keeps the color set on
            // the prefab.
            t1.color = new Color(1f, 1f, 0f);
            // Both branches make the button interactable. In MainMenu the Button component itself
            // is disabled, so the panel there only shows counts and clicks trigger nothing.
            GameObject.Find("B1").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B1").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("B1").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B1").GetComponent<Button>().enabled = false;
            }
        }
        if (t2.text != "0")
        {
            t2.color = new Color(1f, 1f, 0f);
            GameObject.Find("B2").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B2").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("B2").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B2").GetComponent<Button>().enabled = false;
            }
        }
        if (t3.text != "0")
        {
            t3.color = new Color(1f, 1f, 0f);
            GameObject.Find("B3").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B3").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("B3").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B3").GetComponent<Button>().enabled = false;
            }
        }
        if (t4.text != "0")
        {
            t4.color = new Color(1f, 1f, 0f);
            GameObject.Find("B4").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B4").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("B4").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B4").GetComponent<Button>().enabled = false;
            }
        }
        if (t5.text != "0")
        {
            t5.color = new Color(1f, 1f, 0f);
            GameObject.Find("B5").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B5").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("B5").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B5").GetComponent<Button>().enabled = false;
            }
        }
        if (t6.text != "0")
        {
            t6.color = new Color(1f, 1f, 0f);
            GameObject.Find("B6").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B6").GetComponent<Button>().enabled = false;
            }
        }
        else
        {
            GameObject.Find("B6").GetComponent<Button>().interactable = true;
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                GameObject.Find("B6").GetComponent<Button>().enabled = false;
            }
        }
        // Runs after all six buttons are set; only in MainMenu is the TouchToText label emptied.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            GameObject.Find("TouchToText").GetComponent<Text>().text = string.Empty;
        }
    }
    /// <summary>
    /// Does nothing in MainMenu. With no active powerup, a value outside 1 to 6 matches no branch
    /// and does nothing either.
    /// </summary>
    public void ValitsePowerUp(int mikamikamaa)
    {
        //If not in main menu, activate powerup
        if (SceneManager.GetActiveScene().name != "MainMenu")
        {
            //If none activated yet, activate directly
            if (PointsScript.instance.HelpNumber == 0)
            {
                if (mikamikamaa == 1)
                {
                    if (t1.text != "0")
                    {
                        // ActivatePowerUp runs as a coroutine on this component, so it only
                        // continues while this GameObject exists; Unity stops its coroutines when
                        // the object is destroyed.
                        GetComponent<ReviewScript>().GoDown();
                        StartCoroutine(ActivatePowerUp(mikamikamaa));
                    }
                    else
                    {
                        //If you do not own them, activate shop
                        MitaKaivataan = mikamikamaa;
                        // A zero count leads to the shop. If no StorePopUp is open, the scoreboard
                        // opens one; otherwise StartOstaNopsaan is called on the open one.
                        // Example: t3 reads "0" and slot 3 is chosen, so MitaKaivataan becomes 3
                        // and a later StarttaaOsto runs ActivatePowerUp(3).
                        if (!GameObject.Find("StorePopUp"))
                            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                        else
                            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
                    }
                }
                else if (mikamikamaa == 2)
                {
                    if (t2.text != "0")
                    {
                        GetComponent<ReviewScript>().GoDown();
                        StartCoroutine(ActivatePowerUp(mikamikamaa));
                    }
                    else
                    {
                        MitaKaivataan = mikamikamaa;
                        if (!GameObject.Find("StorePopUp"))
                            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                        else
                            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
                    }
                }
                else if (mikamikamaa == 3)
                {
                    if (t3.text != "0")
                    {
                        GetComponent<ReviewScript>().GoDown();
						StartCoroutine(ActivatePowerUp(mikamikamaa));
                    }
                    else
                    {
                        MitaKaivataan = mikamikamaa;
                        if (!GameObject.Find("StorePopUp"))
                            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                        else
                            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
                    }
                }
                else if (mikamikamaa == 4)
                {
                    if (t4.text != "0")
                    {
                        GetComponent<ReviewScript>().GoDown();
						StartCoroutine(ActivatePowerUp(mikamikamaa));
                    }
                    else
                    {
                        MitaKaivataan = mikamikamaa;
                        if (!GameObject.Find("StorePopUp"))
                            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                        else
                            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
                    }
                }
                else if (mikamikamaa == 5)
                {
                    if (t5.text != "0")
                    {
                        GetComponent<ReviewScript>().GoDown();
						StartCoroutine(ActivatePowerUp(mikamikamaa));
                    }
                    else
                    {
                        MitaKaivataan = mikamikamaa;
                        if (!GameObject.Find("StorePopUp"))
                            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                        else
                            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
                    }
                }
                else if (mikamikamaa == 6)
                {
                    if (t6.text != "0")
                    {
                        GetComponent<ReviewScript>().GoDown();
						StartCoroutine(ActivatePowerUp(mikamikamaa));
                    }
                    else
                    {
                        MitaKaivataan = mikamikamaa;
                        if (!GameObject.Find("StorePopUp"))
                            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                        else
                            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
                    }
                }
            }
            //If there are helpNumber (active powerup) add animation asking to change active powerup.
            else
            {
                // HelpNumber is not 0, so the change popup is shown. The choice is then held in
                // kekkuulio until saavaihtaa turns true again.
                GameObject.Find("ChangePopUp").GetComponent<Animator>().SetTrigger("getu");
                saavaihtaa = false;
                StartCoroutine(kekkuulio(mikamikamaa));
            }
        }
    }
    /// <summary>
    /// Repeats the per-slot logic of ValitsePowerUp once saavaihtaa is true. It reads t1 to t6 at
    /// that moment, not when the choice was made. If the flag never turns true, it keeps waiting
    /// until this object is destroyed.
    /// </summary>
    IEnumerator kekkuulio(int mikamikamaa)
    {
        while (!saavaihtaa)
        {
            // A zero wait still suspends the loop until a later frame, so polling does not block
            // the game.
            yield return new WaitForSeconds(0f);
        }
        if (mikamikamaa == 1)
        {
            if (t1.text != "0")
            {
                GetComponent<ReviewScript>().GoDown();
                StartCoroutine(ActivatePowerUp(mikamikamaa));
            }
            else
            {
                //If you do not own them, activate shop
                MitaKaivataan = mikamikamaa;
                if (!GameObject.Find("StorePopUp"))
                    GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                else
                    GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
            }
        }
        else if (mikamikamaa == 2)
        {
            if (t2.text != "0")
            {
                GetComponent<ReviewScript>().GoDown();
                StartCoroutine(ActivatePowerUp(mikamikamaa));
            }
            else
            {
                MitaKaivataan = mikamikamaa;
                if (!GameObject.Find("StorePopUp"))
                    GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                else
                    GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
            }
        }
        else if (mikamikamaa == 3)
        {
            if (t3.text != "0")
            {
                GetComponent<ReviewScript>().GoDown();
                StartCoroutine(ActivatePowerUp(mikamikamaa));
            }
            else
            {
                MitaKaivataan = mikamikamaa;
                if (!GameObject.Find("StorePopUp"))
                    GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                else
                    GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
            }
        }
        else if (mikamikamaa == 4)
        {
            if (t4.text != "0")
            {
                GetComponent<ReviewScript>().GoDown();
                StartCoroutine(ActivatePowerUp(mikamikamaa));
            }
            else
            {
                MitaKaivataan = mikamikamaa;
                if (!GameObject.Find("StorePopUp"))
                    GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                else
                    GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
            }
        }
        else if (mikamikamaa == 5)
        {
            if (t5.text != "0")
            {
                GetComponent<ReviewScript>().GoDown();
                StartCoroutine(ActivatePowerUp(mikamikamaa));
            }
            else
            {
                MitaKaivataan = mikamikamaa;
                if (!GameObject.Find("StorePopUp"))
                    GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                else
                    GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
            }
        }
        else if (mikamikamaa == 6)
        {
            if (t6.text != "0")
            {
                GetComponent<ReviewScript>().GoDown();
                StartCoroutine(ActivatePowerUp(mikamikamaa));
            }
            else
            {
                MitaKaivataan = mikamikamaa;
                if (!GameObject.Find("StorePopUp"))
                    GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
                else
                    GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartOstaNopsaan();
            }
        }
    }
    /// <summary>
    /// Spends one powerup of slot mikavahenee. All eight values are parsed from PowerArray, so a
    /// non-numeric entry throws FormatException before any request is sent. Only the chosen count
    /// is lowered, but all six counts go into the query string.
    /// </summary>
    public IEnumerator ActivatePowerUp(int mikavahenee)
    {
        //Use one powerup and save the new amounts to the server
        string editoi = "http://powers-server.example/editpowers.php?";
        string avain = "SECRET_KEY_PLACEHOLDER";
        // Index 0 is parsed as long. starttaile strips non-digits from it beforehand, which lets
        // this parse accept the reply's first part.
        long id = long.Parse(free.PowerArray[0]);
        int coins = int.Parse(free.PowerArray[1]);
        int green = int.Parse(free.PowerArray[2]);
        int blue = int.Parse(free.PowerArray[3]);
        int red = int.Parse(free.PowerArray[4]);
        int lv1 = int.Parse(free.PowerArray[5]);
        int lv2 = int.Parse(free.PowerArray[6]);
        int lv3 = int.Parse(free.PowerArray[7]);
        // The hash covers only the decimal coins value followed by the key string; for coins 40 it
        // is the MD5 of "40" plus the key. The counts are not part of it.
        string hash = MD5Test.Md5Sum(coins + avain);
        // Example: PowerArray {"12","40","3","0","1","0","0","2"} with mikavahenee 1 lowers green
        // from 3 to 2, and the query carries gglove=2 with the other counts unchanged.
        // ValitsePowerUp and kekkuulio call this only for slots not reading "0"; StarttaaOsto
        // calls it for the slot that read "0" when chosen.
        if (mikavahenee == 1)
        {
            green--;
        }
        else if (mikavahenee == 2)
        {
            blue--;
        }
        else if (mikavahenee == 3)
        {
            red--;
        }
        else if (mikavahenee == 4)
        {
            lv1--;
        }
        else if (mikavahenee == 5)
        {
            lv2--;
        }
        else if (mikavahenee == 6)
        {
            lv3--;
        }
        string post_url = editoi + "id=" + id + "&coins=" + coins + "&gglove=" + green + "&bglove=" + blue + "&rglove=" + red + "&hone=" + lv1 + "&htwo=" + lv2 + "&hthree=" + lv3 + "&hash=" + hash;
        // WWW built from a URL alone sends a GET request, so every value travels in the query
        // string.
        WWW s_post = new WWW(post_url);
        yield return s_post;
        // PowerArray changes only on success. After a failure, the local counts and texts still
        // show the values from before the attempt.
        if (string.IsNullOrEmpty(s_post.error))
        {
            // Only the spent slot is written back; every other local still equals its PowerArray
            // entry.
            if (mikavahenee == 1)
            {
                free.PowerArray[2] = green.ToString();
            }
            else if (mikavahenee == 2)
            {
                free.PowerArray[3] = blue.ToString();
            }
            else if (mikavahenee == 3)
            {
                free.PowerArray[4] = red.ToString();
            }
            else if (mikavahenee == 4)
            {
                free.PowerArray[5] = lv1.ToString();
            }
            else if (mikavahenee == 5)
            {
                free.PowerArray[6] = lv2.ToString();
            }
            else if (mikavahenee == 6)
            {
                free.PowerArray[7] = lv3.ToString();
            }
            // All six texts are refreshed from PowerArray. Colors and buttons keep the state
            // paivita gave them.
            t1.text = free.PowerArray[2];
            t2.text = free.PowerArray[3];
            t3.text = free.PowerArray[4];
            t4.text = free.PowerArray[5];
            t5.text = free.PowerArray[6];
            t6.text = free.PowerArray[7];
            // The chosen slot is stored both as powerupnumber and as PointsScript.HelpNumber. A
            // nonzero HelpNumber sends the next ValitsePowerUp call through the change popup.
            PlayerPrefs.SetInt("powerupnumber", mikavahenee);
            PlayerPrefs.Save();
            PointsScript.instance.HelpNumber = mikavahenee;
			// odotappa runs until its first wait, then paivitavarit refreshes the scoreboard
			// before odotappa closes it 0.25 s later.
			StartCoroutine(odotappa());
            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().paivitavarit();
        }
        else
        {
            // The popup is created at most once. Renaming the clone drops Unity's "(Clone)"
            // suffix, so this name check finds it next time.
            if (!GameObject.Find("NoInternetPopUp"))
            {
                GameObject ruusu = Instantiate(Resources.Load("Prefabs/NoInternetPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                ruusu.name = "NoInternetPopUp";
                ruusu.GetComponent<Animator>().SetTrigger("getu");
            }
        }
    }
    /// <summary>
    /// The lookup is retried here in case the tagged object was missing when Awake ran.
    /// </summary>
    public void PoppaaAktivaatio()
    {
        if (free == null && GameObject.FindGameObjectWithTag("PicStorage"))
            free = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>();
        // Nothing happens while a panel named Aktivointikanava exists. Disabling the button until
        // starttaile or the timeout re-enables it keeps repeated taps from starting parallel
        // requests.
        if (!GameObject.Find("Aktivointikanava") && free != null)
        {
            GetComponent<Button>().interactable = false;
            StartCoroutine(starttaile());
        }
    }
    /// <summary>
    /// Timeout for starttaile. If avautuu is still set 4.5 s after the request began, no successful
    /// reply has been handled. The timer then clears the flag, shows the no-internet popup and
    /// re-enables the button, and a reply arriving later is ignored.
    /// </summary>
    private IEnumerator palautuslaskuri()
    {
        yield return new WaitForSeconds(4.5f);
        if (avautuu)
        {
            avautuu = false;
            if (!GameObject.Find("NoInternetPopUp"))
            {
                GameObject ruusu = Instantiate(Resources.Load("Prefabs/NoInternetPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                ruusu.name = "NoInternetPopUp";
                ruusu.GetComponent<Animator>().SetTrigger("getu");
            }
                gameObject.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Fetches the player's values with a POST carrying playerID and builds the panel from the
    /// reply. The timer starts before the request, so both check avautuu.
    /// </summary>
    IEnumerator starttaile()
    {
        //Get the powerups and amount of coins from the server
        string jeesus = "http://powers-server.example/getpowers.php";
        WWWForm form = new WWWForm();
        string id = free.PowerArray[0];
        form.AddField("playerID", id);
        avautuu = true;
        StartCoroutine(palautuslaskuri());
        WWW hs_post = new WWW(jeesus, form);
        yield return hs_post;
        if (string.IsNullOrEmpty(hs_post.error))
        {
            // A reply that arrives after palautuslaskuri already cleared avautuu is dropped here.
            if (avautuu)
            {
                avautuu = false;
                gameObject.GetComponent<Button>().interactable = true;
                // The reply is split on ':' and replaces PowerArray entirely; paivita and
                // ActivatePowerUp need at least eight parts. Example: the reply
                // "12\n:40:3:0:1:0:0:2" gives the parts "12\n", "40", "3" and so on, and the next
                // line reduces "12\n" to "12".
                free.PowerArray = hs_post.text.Split(':');
                free.GetComponent<FreeToPlay>().PowerArray[0] = System.Text.RegularExpressions.Regex.Replace(free.PowerArray[0], "[^0-9]+", string.Empty);
                // koliket takes the coins part; a non-integer part throws FormatException here,
                // after the button was already re-enabled.
                free.koliket = int.Parse(free.PowerArray[1]);
                GameObject ruusu;
                // The panel is parented to Canvas during play and to ForShop in MainMenu; each
                // must exist and be active.
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    ruusu = Instantiate(Resources.Load("Prefabs/Aktivointikanava", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                }
                else
                {
                    ruusu = Instantiate(Resources.Load("Prefabs/Aktivointikanava", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
                }
                ruusu.name = "Aktivointikanava";
                // paivita runs on the new instance, whose t1 to t6 belong to the panel prefab, not
                // to this launcher.
                ruusu.GetComponent<Powerupkauppa>().paivita();
                ruusu.GetComponent<Animator>().SetTrigger("getu");
            }
        }
        else
        {
            // On a failed request the button comes back and NextSceneGo is called in any scene.
            // avautuu stays set, so palautuslaskuri still shows the no-internet popup when its 4.5
            // s are up.
            gameObject.GetComponent<Button>().interactable = true;
            PointsScript.instance.NextSceneGo();
        }
    }
    /// <summary>
    /// Used after the shop for the slot stored in MitaKaivataan. That field is only set when a
    /// chosen slot read "0".
    /// </summary>
    public void StarttaaOsto()
    {
        StartCoroutine(ActivatePowerUp(MitaKaivataan));
    }
    /// <summary>
    /// Runs after a successful activation. The scoreboard gets its closing trigger 0.25 s later,
    /// and the player spawn starts 0.5 s after that, 0.75 s in total. Both objects are found by
    /// name at that moment.
    /// </summary>
    public IEnumerator odotappa()
    {
        yield return new WaitForSeconds(0.25f);
        GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("godo");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("SpawnPoint").GetComponent<SpawnPlayer>().STARTTIVARTTI();
    }
}
