/*
 * Drives the game's popup windows, with behaviour chosen by the name of the GameObject it is
 * attached to. Awake requests a rewarded ad in most cases, disables a continue button on the buy
 * popup when coins run short, and on sale popups picks the first unbought pack from PlayerPrefs
 * flags and shows its price from Purchaser's s array. Button handlers forward to scene objects
 * found by name, such as ShopScript, Powerupkauppa and ScoreBoardScript. GoDown plays the closing
 * animation and then either runs the JooMita restart sequence or destroys the popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReviewScript : MonoBehaviour {


    public Button contbut;
    public Text teksti; // nimimerkin kohta popuppiohjelmassa


    public Image powerupimage;
    public Text description;
    public GameObject salepercent;
    public Text price;


    public int Hanska = 1; // powerup shopissa, jos hanska == 1 bluehanska ostetaan, muuten punainen

	public void review ()
    {
        Application.OpenURL("market://details?id=com.TalleRen.GtBFreeAndroid");
                

    }

    private void Awake()
    {

        // No rewarded ad is requested for any popup whose name contains "NoInternet", or in the
        // TitleScreen scene.
        if (!gameObject.name.Contains("NoInternet"))
        {
            if(SceneManager.GetActiveScene().name != "TitleScreen")
            {
                GameObject.Find("Ads").GetComponent<Ads>().RequestRewarded();
            }
            
        }

        // Coins below 1000 disable the button, so 999 disables it and 1000 leaves it usable.
        if (gameObject.name == "BuyPopUp" && GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().koliket < 1000)
        {
            GameObject.Find("ContiButS").GetComponent<Button>().interactable = false;
        }

        if (this.gameObject.name.Contains("SalePopUp"))
        {
            // The pack flags are checked in order, and the first one that is missing or not 1
            // decides the offer. With the first and second flags at 1, the third pack is shown.
            if (!PlayerPrefs.HasKey("FirstPackBoolean") || PlayerPrefs.GetInt("FirstPackBoolean") != 1)
            {
                // Purchaser.makeInfo stores the price string at index 1 for noobpack. The array
                // holds nothing until OnInitialized has run makeInfo.
                price.text = GameObject.Find("Ads").GetComponent<Purchaser>().s[1];
                // The rename must come before MakeShopDescription, because that call is given the
                // object's new name.
                description.gameObject.name = ("NoobPackDescription");
                description.text = description.GetComponent<PropsNamer>().MakeShopDescription(description.gameObject.name);

                salepercent.name = "SaleText90";
                salepercent.AddComponent<textscript2>();


            }
            else if (!PlayerPrefs.HasKey("SecondPackBoolean") || PlayerPrefs.GetInt("SecondPackBoolean") != 1)
            {
                // Index 4 is the economypack price in makeInfo's layout.
                price.text = GameObject.Find("Ads").GetComponent<Purchaser>().s[4];
                description.gameObject.name = ("EconomyPackDescription");
                description.text = description.GetComponent<PropsNamer>().MakeShopDescription(description.gameObject.name);
                salepercent.name = "SaleText70";
                salepercent.AddComponent<textscript2>();
            }
            else if (!PlayerPrefs.HasKey("ThirdPackBoolean") || PlayerPrefs.GetInt("ThirdPackBoolean") != 1)
            {
                // Index 28 is the economypack2 price.
                price.text = GameObject.Find("Ads").GetComponent<Purchaser>().s[28];
                description.gameObject.name = ("EconomyPack2Description");
                description.text = description.GetComponent<PropsNamer>().MakeShopDescription(description.gameObject.name);
                salepercent.name = "SaleText50";
                salepercent.AddComponent<textscript2>();
            }
            else if (!PlayerPrefs.HasKey("FourthPackBoolean") || PlayerPrefs.GetInt("FourthPackBoolean") != 1)
            {
                // Index 31 is the economypack3 price.
                price.text = GameObject.Find("Ads").GetComponent<Purchaser>().s[31];
                description.gameObject.name = ("EconomyPack3Description");
                description.text = description.GetComponent<PropsNamer>().MakeShopDescription(description.gameObject.name);
                salepercent.name = "SaleText40";
                salepercent.AddComponent<textscript2>();
            }
            else if (!PlayerPrefs.HasKey("FifthPackBoolean") || PlayerPrefs.GetInt("FifthPackBoolean") != 1)
            {
                // Index 7 is the deluxepack price.
                price.text = GameObject.Find("Ads").GetComponent<Purchaser>().s[7];
                description.gameObject.name = ("DeluxePackDescription");
                description.text = description.GetComponent<PropsNamer>().MakeShopDescription(description.gameObject.name);
                salepercent.name = "SaleText20";
                salepercent.AddComponent<textscript2>();

            } else
            {
                print("köök");
            }
        }



    }

    public void AktivointiKanavaAlas ()
    {
        GameObject.Find("Aktivointikanava").GetComponent<Powerupkauppa>().GoDownDown();
    }

    public void SaaVaihtaa() // se kun haluaa taikoo maksaa koikut takasin saadakseen oikeat
    {
        GameObject.Find("Aktivointikanava").GetComponent<Powerupkauppa>().saavaihtaa = true;
    }

    public void SaaOstaa() // popuppi ohjelma kun aina ostaa powerupin
    {
        // Any Hanska value other than 1 or 0 buys nothing.
        if (Hanska == 1)
        {
            GameObject.Find("StorePopUp").GetComponent<ShopScript>().BuyGreen(); // tapahtumat rullaa
        }
        else if (Hanska == 0)
        {
            GameObject.Find("StorePopUp").GetComponent<ShopScript>().BuyLVL1();
        }
    }

    public void GoDown()
    {
        this.gameObject.GetComponent<Animator>().SetTrigger("godo");
        // The screenshot object is closed only for Poppaa2, and never in the Ranking scene.
        if (SceneManager.GetActiveScene().name != "Ranking")
        {
            if (this.gameObject.name == "Poppaa2")
            {
                GameObject Kuva;

                Kuva = GameObject.Find("Screenshotti");
                Kuva.GetComponent<DoScreenshotnings>().GoDown();
                
            }
        }

        // NoInternetPopUp takes this path only outside MainMenu.
        if (this.gameObject.name == "NoStaminaPopUp" || this.gameObject.name == "SuccessPopUp" || (this.gameObject.name == "NoInternetPopUp" && SceneManager.GetActiveScene().name != "MainMenu"))
        {
            if (GameObject.Find("Aktivointikanava"))
            {
                StartCoroutine(JooMita());
            } else
            {
                // After the rename, GameObject.Find with the old name no longer returns this popup
                // during the half second before it is destroyed.
                this.gameObject.name = "DiesSoon";
                Destroy(this.gameObject, 0.5f);
            }
        }

        // This runs on every GoDown call, whichever branch was taken above.
        StartCoroutine(waitanddie());
    }

	public void Shoppi ()
	{
		PlayerPrefs.SetInt ("LetStay", 1);
		PlayerPrefs.Save ();
        GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().AvaaShoppi();
	}

    /// <summary>
    /// Closes the activation panel and saves the chosen powerup number, then reads it back into
    /// PointsScript. After 0.25 s the scoreboard animates out, and 0.5 s later (0.75 s in all) the
    /// player spawns.
    /// </summary>
    IEnumerator JooMita()
    {
        // This calls GoDown on the panel's own ReviewScript, which goes through the same name
        // checks for that object.
        GameObject.Find("Aktivointikanava").GetComponent<ReviewScript>().GoDown();
        PlayerPrefs.SetInt("powerupnumber", GameObject.Find("Aktivointikanava").GetComponent<Powerupkauppa>().MitaKaivataan);
        PlayerPrefs.Save();
        PointsScript.instance.HelpNumber = PlayerPrefs.GetInt("powerupnumber");
        GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().paivitavarit();
       

        yield return new WaitForSeconds(0.25f);
        GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("godo");

        yield return new WaitForSeconds(0.5f);
        GameObject.Find("SpawnPoint").GetComponent<SpawnPlayer>().STARTTIVARTTI();
        
    }

    IEnumerator waitanddie()
    {
        // The 0.6 s wait lets the closing animation run before unused assets are unloaded.
        yield return new WaitForSeconds(0.6f);
        Resources.UnloadUnusedAssets();
    }

    public void Shareshare()
    {
        GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().Shareta();
    }

    public void PausetaGame()
    {
        PointsScript.instance.PauseGame();
    }

    public void Nimimerkinvaihto ()
	{

	}


    public void PlusViis()
    {
        // The flag is saved before the rewarded ad is shown. Setting enabled to false turns off
        // both Button components, which is not the same as making them non-interactable.
        PlayerPrefs.SetInt("MoreStaminaAd", 1);
        PlayerPrefs.Save();
        GameObject.Find("Ads").GetComponent<Ads>().ShowRewardedStamina();
        GameObject.Find("BuyBut").GetComponent<Button>().enabled = false;
        GameObject.Find("AdBut").GetComponent<Button>().enabled = false;

    }

    public void AvaaShoppi()
    {

        // The popup is renamed so that Purchaser.ProcessPurchase can find its ShopScript with
        // GameObject.Find("StorePopUp"). For that reason it has to exist before BuyStamina starts
        // the purchase.
        GameObject StorePopUp = Instantiate(Resources.Load("Prefabs/StorePopUp", typeof(GameObject)) as GameObject);
        StorePopUp.name = "StorePopUp";
        GameObject.Find("BuyButton").GetComponent<Button>().interactable = false;
        GameObject.Find("Ads").GetComponent<Purchaser>().BuyStamina();
    }

		public void NAPPIPAALLE(){
				// The continue button is usable only while the nickname text is non-empty.
				if (teksti.text.Length > 0) {
						contbut.interactable = true;
				} else {
						contbut.interactable = false;
				}
		}

}
