/*
 * Runs a store popup that sells power-ups, coin packs, stamina and ad removal, for real money,
 * coins or rewarded ads. Start hides packs already bought and closes the gaps, fades in a dimmer,
 * and enables coin buttons only when the balance allows. Paid buttons store a display name and
 * icon, then call GoToPay, which records buyItem and opens the native pay screen. The native side
 * answers through PayResult on the object named "StorePopUp", which turns buyItem into a grant
 * vector for AnnaOstokset. Coin and ad items go through CheckCoins, and both coroutines change
 * local FreeToPlay totals only after the server request succeeds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The instance whose GameObject is named "StorePopUp" is the one that matters for payments,
/// because GoToPay tells the native pay call to send its result to that object name.
/// </summary>
public class ShopScript : MonoBehaviour {
    /// <summary>
    /// Background image whose alpha is raised by slowlylive and lowered by slowlydie. Only the
    /// alpha changes; the colour stays black.
    /// </summary>
    public GameObject taustapimeys;
    /// <summary>
    /// Text object that paivitakoliket overwrites with the current FreeToPlay coin count.
    /// </summary>
    public GameObject storecoins;
    /// <summary>
    /// Replaced in Start by the Purchaser on the "Ads" object. Every Buy method and the success
    /// popups read and write its powerinimi, so Start must run before any purchase button is used.
    /// </summary>
    public Purchaser purchaser;
    /// <summary>
    /// pack1 to pack6 fill the one-time offer slots that Start closes up. pack13 is removed when
    /// the "Ads" pref is 0.
    /// </summary>
    public GameObject pack1;
    public GameObject pack2;
    public GameObject pack3;
    public GameObject pack4;
    public GameObject pack5;
    public GameObject pack6;
    public GameObject pack7;
    public GameObject pack8;
    public GameObject pack9;
    public GameObject pack10;
    public GameObject pack11;
    public GameObject pack13;
    public GameObject pack12;
    public Text taikateksti;
    public string powerinimi;
    /// <summary>
    /// Product id of the real-money purchase waiting for a result. GoToPay sets it and PayResult
    /// reads it and clears it. While it is null, a success callback does nothing.
    /// </summary>
    public string buyItem;
    /// <summary>
    /// Ads component on the "Ads" object, looked up in Start. The rewarded-ad methods use it.
    /// </summary>
    Ads adplace;
    /// <summary>
    /// Current dimmer alpha, shared by the fade-in and fade-out coroutines. Fade-out therefore
    /// starts from wherever fade-in stopped.
    /// </summary>
    float vanha = 0;
    /// <summary>
    /// Blocking overlay. It is switched on when an ad purchase starts and off after a successful
    /// server update.
    /// </summary>
    public GameObject pimeyte2;
    /// <summary>
    /// Icon shown in the next success popup. Each Buy method sets it from its button before paying,
    /// and CheckCoins sets it from the glove or hint button.
    /// </summary>
    public Sprite spritusSanctus;
    /// <summary>
    /// Counts failed AnnaOstokset server attempts. It is reset to 0 on success or after giving up.
    /// </summary>
    int laskija = 0;

    // 弹出支付界面
    [DllImport("gangaOnlineUnityHelper")]
    private static extern void pay(System.IntPtr context, string gameObject, int unitPrice, string unitName, int count, string callBackInfo, string callBackUrl, string payResultListener);

    // 定制支付
    [DllImport("gangaOnlineUnityHelper")]
    private static extern void charge(System.IntPtr context, string gameObject, string itemName, int unitPrice, int count, string callBackInfo, string callBackUrl, string payResultListener);

    /// <summary>
    /// PayResult compares buyItem with these ids to decide what to grant. The same ids are passed
    /// to GoToPay as the item name.
    /// </summary>
    public static string kProductIDBlueGlove = "blueglove";
    public static string kProductIDRedGlove = "redglove";
    public static string kProductIDHint2 = "level2hint";
    public static string kProductIDHint3 = "level3hint";
    public static string kProductIDStaminaPlus = "staminaplus";
    public static string kProductIDNoAds = "noads";
    public static string kProductIDNoobpack = "noobpack";
    public static string kProductIDEconomy = "economypack";
    public static string kProductIDEconomy2 = "economypack2";
    public static string kProductIDEconomy3 = "economypack3";
    public static string kProductIDDeluxe = "deluxepack";

    /// <summary>
    /// Unit prices passed to GoToPay, in the unit its documentation gives, together with the
    /// matching product id.
    /// </summary>
    public static int YiJie_BlueGlovePrice = 300;
    public static int YiJie_RedGlovePrice = 600;
    public static int YiJie_Hint2Price = 300;
    public static int YiJie_Hint3Price = 600;
    public static int YiJie_StaminaPlusPrice = 300;
    public static int YiJie_NoAdsPrice = 600;
    public static int YiJie_NoobpackPrice = 100;
    public static int YiJie_EconomyPrice = 600;
    public static int YiJie_Economy2Price = 600;
    public static int YiJie_Economy3Price = 1200;
    public static int YiJie_DeluxePrice = 1200;

    // 支付结果回调，开发者需相应游戏名修改支付结果回调的URL
    public static string CP_PAY_SYNC_URL = string.Empty;

    /// <summary>
    /// Holds a text summary of the last pay result. PayResult writes it for each result code it
    /// recognises.
    /// </summary>
    string str = "show result";

    /// <summary>
    /// The five flag checks must run in this order. Each one moves every later pack into the slot
    /// in front of it and then destroys the bought pack. For example, with the first and third
    /// flags set, pack2 through pack6 first shift up one slot. The third check then moves pack4
    /// into pack3's new slot, pack5 and pack6 follow, and pack3 is destroyed.
    /// </summary>
    void Start() {
        if (PlayerPrefs.GetInt("FirstPackBoolean") == 1) {
            pack6.transform.position = pack5.transform.position;
            pack5.transform.position = pack4.transform.position;
            pack4.transform.position = pack3.transform.position;
            pack3.transform.position = pack2.transform.position;
            pack2.transform.position = pack1.transform.position;
            Destroy(pack1);
            if (GameObject.Find("tuttivalo")) {
                Destroy(GameObject.Find("tuttivalo"));
            }
        }
        if (PlayerPrefs.GetInt("SecondPackBoolean") == 1) {
            pack6.transform.position = pack5.transform.position;
            pack5.transform.position = pack4.transform.position;
            pack4.transform.position = pack3.transform.position;
            pack3.transform.position = pack2.transform.position;
            Destroy(pack2);
        }
        if (PlayerPrefs.GetInt("ThirdPackBoolean") == 1) {
            pack6.transform.position = pack5.transform.position;
            pack5.transform.position = pack4.transform.position;
            pack4.transform.position = pack3.transform.position;
            Destroy(pack3);
        }
        if (PlayerPrefs.GetInt("FourthPackBoolean") == 1) {
            pack6.transform.position = pack5.transform.position;
            pack5.transform.position = pack4.transform.position;
            Destroy(pack4);
        }
        if (PlayerPrefs.GetInt("FifthPackBoolean") == 1) {
            pack6.transform.position = pack5.transform.position;
            Destroy(pack5);
        }
        // The "Ads" pref is 0 once ad removal has been bought, through the noads or economypack3
        // branches of PayResult, so the remove-ads offer and its backing are removed.
        if (PlayerPrefs.GetInt("Ads") == 0) {
            Destroy(pack13);
            if (GameObject.Find("back (13)")) {
                Destroy(GameObject.Find("back (13)"));
            }
        }
        StartCoroutine(slowlylive());
        // These lookups must come after the layout work but before any purchase. paivitakoliket
        // also depends on the F4/F7 buttons still existing here.
        purchaser = GameObject.Find("Ads").GetComponent<Purchaser>();
        paivitakoliket();
        adplace = GameObject.Find("Ads").GetComponent<Ads>();
        // Clears the stamina-ad flag left over from an earlier visit. AdStamina sets it again when
        // the player asks for an ad.
        PlayerPrefs.SetInt("MoreStaminaAd", 0);
        PlayerPrefs.Save();
        // Loads a rewarded ad ahead of time, so the Ad methods can show one at once instead of
        // only requesting it.
        if (adplace.rewardedAd == null) {
            adplace.RequestRewarded();
        }
        PlayerPrefs.SetInt("LetStay", 0);
        PlayerPrefs.Save();
        // When some other screen has opened the store with an Aktivointikanava request, and no
        // SalePopUp is showing, the requested item is opened or bought straight away.
        if (GameObject.Find("Aktivointikanava") && !GameObject.Find("SalePopUp")) {
            StartCoroutine(OstetaanNopsaan());
        }
    }

    /// <summary>
    /// Public entry point so that other objects can start the quick-buy dispatch after Start has
    /// already run.
    /// </summary>
    public void StartOstaNopsaan() {
        StartCoroutine(OstetaanNopsaan());
    }

    /// <summary>
    /// Waits 0.1 s, then acts on MitaKaivataan. Codes 1 and 4 open BuyPopUp; code 4 also sets its
    /// picture from B4 and sets Hanska to 0. Codes 2, 3, 5 and 6 start the blue glove, red glove,
    /// level-2 hint and level-3 hint payments. Any other value does nothing.
    /// </summary>
    IEnumerator OstetaanNopsaan() {
        Powerupkauppa powerupkanava = GameObject.Find("Aktivointikanava").GetComponent<Powerupkauppa>();
        yield return new WaitForSeconds(0.1f);
        if (powerupkanava.MitaKaivataan == 1) {
            GameObject.Find("BuyPopUp").GetComponent<Animator>().SetTrigger("getu");
        } else if (powerupkanava.MitaKaivataan == 2) {
            BuyBlue();
        } else if (powerupkanava.MitaKaivataan == 3) {
            BuyRed();
        } else if (powerupkanava.MitaKaivataan == 4) {
            GameObject.Find("BuyPopUp").GetComponent<Animator>().SetTrigger("getu");
            GameObject.Find("WhatToBuySS").GetComponent<Image>().sprite = GameObject.Find("B4").GetComponent<Image>().sprite;
            GameObject.Find("BuyPopUp").GetComponent<ReviewScript>().Hanska = 0;
        } else if (powerupkanava.MitaKaivataan == 5) {
            BuyLVL2();
        } else if (powerupkanava.MitaKaivataan == 6) {
            BuyLVL3();
        }
    }

    /// <summary>
    /// Closes the store: resets the Ads counter, fades out the dimmer and plays the exit animation
    /// before the object is destroyed. It re-enables whichever store button opened it (ShopButton
    /// is checked before StoreButton) and clears all three ad-watch flags that the Ad methods set.
    /// </summary>
    public void GoDown() {
        GameObject.Find("Ads").GetComponent<Ads>().laskuri = 0;
        StartCoroutine(lowlowlow());
        StartCoroutine(slowlydie());
        if (GameObject.Find("ShopButton")) {
            GameObject.Find("ShopButton").GetComponent<Button>().interactable = true;
        } else if (GameObject.Find("StoreButton")) {
            GameObject.Find("StoreButton").GetComponent<Button>().interactable = true;
        }
        if (GameObject.Find("BuyButton")) {
            GameObject.Find("BuyButton").GetComponent<Button>().interactable = true;
        }
        PlayerPrefs.SetInt("MoreStaminaAd", 0);
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("WatchGloves", 0);
        PlayerPrefs.SetInt("WatchHints", 0);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// The object is destroyed 0.75 s after GoDown (0.25 s plus 0.5 s). slowlydie needs about 8
	/// steps of at least 0.025 s to take the alpha from 0.8 to 0, so the fade normally finishes
	/// before the destroy stops the coroutines.
	/// </summary>
	IEnumerator lowlowlow() {
        yield return new WaitForSeconds(0.25f);
        GetComponent<Animator>().SetTrigger("godo");
        yield return new WaitForSeconds(.5f);
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// After a 0.25 s delay, adds 0.05 alpha each frame. Starting from 0, that takes 16 frames to
    /// reach 0.8. The colour is written before each increment, so the last alpha written stays just
    /// under 0.8.
    /// </summary>
    IEnumerator slowlylive() {
        yield return new WaitForSeconds(0.25f);
        while (vanha < 0.8f) {
            taustapimeys.GetComponent<Image>().color = new Color(0, 0, 0, vanha);
            vanha += 0.05f;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Shows the coin balance. It enables the green glove buttons (F4, lisanappiG1) and the level-1
    /// hint buttons (F7, lisanappiG2) only at 1000 coins or more, the amount CheckCoins requires
    /// and deducts for both items. It also re-enables those buttons after BuyGreen or BuyLVL1 has
    /// disabled them.
    /// </summary>
    public void paivitakoliket() {
        storecoins.GetComponent<Text>().text = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().koliket.ToString();
        if (GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().koliket < 1000) {
            GameObject.Find("F4").GetComponent<Button>().interactable = false;
            GameObject.Find("lisanappiG1").GetComponent<Button>().interactable = false;
        } else {
            GameObject.Find("F4").GetComponent<Button>().interactable = true;
            GameObject.Find("lisanappiG1").GetComponent<Button>().interactable = true;
        }
        if (GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().koliket < 1000) {
            GameObject.Find("F7").GetComponent<Button>().interactable = false;
            GameObject.Find("lisanappiG2").GetComponent<Button>().interactable = false;
        } else {
            GameObject.Find("F7").GetComponent<Button>().interactable = true;
            GameObject.Find("lisanappiG2").GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// Subtracts before writing, so each frame shows the lowered alpha. It stops once vanha is no
    /// longer above 0.
    /// </summary>
    IEnumerator slowlydie() {
        while (vanha > 0.0f) {
            vanha -= 0.1f;
            taustapimeys.GetComponent<Image>().color = new Color(0, 0, 0, vanha);
            yield return new WaitForSeconds(0.025f);
        }
    }

    /// <summary>
    /// Real-money purchase pattern used by every paid Buy method: take the display name from
    /// purchaser.s, strip the suffix if present, take the icon from the offer button, then pay. On
    /// success PayResult sets the "Ads" pref to 0 and shows the popup.
    /// </summary>
    public void BuyRemoveAds() {
        purchaser.powerinimi = purchaser.s[24];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F11").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDNoAds, ShopScript.YiJie_NoAdsPrice, 1);
    }

    /// <summary>
    /// On success PayResult grants 2 blue gloves, 2000 coins and 50 stamina, then marks pack 1 as
    /// used (kertakaytto 1).
    /// </summary>
    public void BuyNoob() {
        purchaser.powerinimi = purchaser.s[0];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F1").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDNoobpack, ShopScript.YiJie_NoobpackPrice, 1);
    }

    /// <summary>
    /// On success this grants 1 red glove, 2 level-2 hints, 1 level-3 hint and 2000 coins, and
    /// marks pack 2 as used.
    /// </summary>
    public void BuyEconomic() {
        purchaser.powerinimi = purchaser.s[3];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F2").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDEconomy, ShopScript.YiJie_EconomyPrice, 1);
    }

    /// <summary>
    /// On success this grants 10000 coins and 100 stamina, and marks pack 3 (F12) as used.
    /// </summary>
    public void BuyEconomic2() {
        purchaser.powerinimi = purchaser.s[27];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F12").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDEconomy2, ShopScript.YiJie_Economy2Price, 1);
    }

    /// <summary>
    /// On success this grants 1 blue glove, 1 level-2 hint and 2000 coins, turns ads off, and marks
    /// pack 4 (F13) as used.
    /// </summary>
    public void BuyEconomic3() {
        purchaser.powerinimi = purchaser.s[30];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F13").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDEconomy3, ShopScript.YiJie_Economy3Price, 1);
    }

    /// <summary>
    /// On success this grants 1 red glove, 2 level-2 hints and 100 stamina, and marks pack 5 (F3)
    /// as used.
    /// </summary>
    public void BuyDeluxe() {
        purchaser.powerinimi = purchaser.s[6];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F3").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDDeluxe, ShopScript.YiJie_DeluxePrice, 1);
    }

    /// <summary>
    /// Coin purchase of one green glove. Its buttons are disabled before the request so that a
    /// second tap cannot start another CheckCoins. paivitakoliket enables them again afterwards.
    /// </summary>
    public void BuyGreen() {
        purchaser.powerinimi = GameObject.Find("propname2").GetComponent<Text>().text;
        GameObject.Find("F4").GetComponent<Button>().interactable = false;
        GameObject.Find("lisanappiG1").GetComponent<Button>().interactable = false;
        StartCoroutine(CheckCoins("hanska"));
    }

    /// <summary>
    /// On success PayResult grants one blue glove through AnnaOstokset, with kertakaytto 0, so
    /// nothing is marked as used.
    /// </summary>
    public void BuyBlue() {
        purchaser.powerinimi = purchaser.s[9];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F5").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDBlueGlove, ShopScript.YiJie_BlueGlovePrice, 1);
    }

    /// <summary>
    /// On success this grants one red glove, index 2 of the grant vector.
    /// </summary>
    public void BuyRed() {
        purchaser.powerinimi = purchaser.s[12];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F6").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDRedGlove, ShopScript.YiJie_RedGlovePrice, 1);
    }

    /// <summary>
    /// Coin purchase of one level-1 hint ("vinkki"). CheckCoins requires and deducts 1000 coins for
    /// it.
    /// </summary>
    public void BuyLVL1() {
        purchaser.powerinimi = GameObject.Find("propname3").GetComponent<Text>().text;
        GameObject.Find("F7").GetComponent<Button>().interactable = false;
        GameObject.Find("lisanappiG2").GetComponent<Button>().interactable = false;
        StartCoroutine(CheckCoins("vinkki"));
    }

    /// <summary>
    /// On success this grants one level-2 hint, index 4 of the grant vector.
    /// </summary>
    public void BuyLVL2() {
        purchaser.powerinimi = purchaser.s[18];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F8").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDHint2, ShopScript.YiJie_Hint2Price, 1);
    }

    /// <summary>
    /// On success this grants one level-3 hint, index 5 of the grant vector.
    /// </summary>
    public void BuyLVL3() {
        purchaser.powerinimi = purchaser.s[21];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F9").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDHint3, ShopScript.YiJie_Hint3Price, 1);
    }

    /// <summary>
    /// On success this adds 50 stamina directly, without a server request, and shows a success
    /// popup.
    /// </summary>
    public void BuyStamina() {
        purchaser.powerinimi = purchaser.s[15];
        if (purchaser.powerinimi.Contains("(Grab The Bottle Free)")) {
            purchaser.powerinimi = purchaser.powerinimi.Remove(purchaser.powerinimi.IndexOf(" (Grab The Bottle Free)"), " (Grab The Bottle Free)".Length);
        }
        spritusSanctus = GameObject.Find("F10").GetComponent<Image>().sprite;
        GoToPay(ShopScript.kProductIDStaminaPlus, ShopScript.YiJie_StaminaPlusPrice, 1);
    }

    /// <summary>
    /// Both branches show the overlay, lock the three ad buttons and set MoreStaminaAd to 1. If an
    /// ad is loaded it is shown now; otherwise one is only requested and the flag stays set. The
    /// overlay is enabled through the instance named StorePopUp, not through this component's own
    /// field.
    /// </summary>
    public void AdStamina() {
        purchaser.powerinimi = GameObject.Find("propname1").GetComponent<Text>().text;
        GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(true);
        if(adplace.rewardedAd != null) {
            GameObject.Find("HintButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("GloveButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("StaminaButBut").GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("MoreStaminaAd", 1);
            PlayerPrefs.Save();
            adplace.ShowRewardedStamina();
        }else if(adplace.rewardedAd == null) {
            adplace.RequestRewarded();
            GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(true);
            GameObject.Find("HintButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("GloveButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("StaminaButBut").GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("MoreStaminaAd", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Same flow as AdStamina, but it sets WatchGloves and takes the name from the glove label. It
    /// also calls ShowRewardedStamina.
    /// </summary>
    public void AdGlove() {
        purchaser.powerinimi = GameObject.Find("propname2").GetComponent<Text>().text;
        GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(true);
        if(adplace.rewardedAd != null) {
            GameObject.Find("HintButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("GloveButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("StaminaButBut").GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("WatchGloves", 1);
            PlayerPrefs.Save();
            adplace.ShowRewardedStamina();
        } else if (adplace.rewardedAd == null) {
            adplace.RequestRewarded();
            GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(true);
            GameObject.Find("HintButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("GloveButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("StaminaButBut").GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("WatchGloves", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Same flow as AdStamina, but it sets WatchHints and takes the name from the hint label.
    /// </summary>
    public void AdHint() {
        purchaser.powerinimi = GameObject.Find("propname3").GetComponent<Text>().text;
        GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(true);
        if(adplace.rewardedAd != null) {
            GameObject.Find("HintButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("GloveButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("StaminaButBut").GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("WatchHints", 1);
            PlayerPrefs.Save();
            adplace.ShowRewardedStamina();
        } else if (adplace.rewardedAd == null) {
            adplace.RequestRewarded();
            GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(true);
            GameObject.Find("HintButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("GloveButBut").GetComponent<Button>().interactable = false;
            GameObject.Find("StaminaButBut").GetComponent<Button>().interactable = false;
            PlayerPrefs.SetInt("WatchHints", 1);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Refreshes the scoreboard counts when a ScoreBoard object exists in the scene. Otherwise it
    /// does nothing.
    /// </summary>
    public void paivita() {
        if (GameObject.Find("ScoreBoard")) {
            GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().paivitavarit();
        }
    }

    /// <summary>
    /// Public entry point for CheckCoins, for callers outside this class. It takes the same item
    /// names as CheckCoins.
    /// </summary>
    public void StartAdPrices(string nimike) {
        StartCoroutine(CheckCoins(nimike));
    }

    /// <summary>
    /// Sets the price from the item name: "hanska" costs 1000, "adglove" and "adhint" are free, and
    /// "vinkki" costs 2000. Any other name also leaves the price at 0, so it passes the check and
    /// sends the current totals unchanged.
    /// </summary>
    IEnumerator CheckCoins(string nimike) {
        GameObject juu = GameObject.FindGameObjectWithTag("PicStorage");
        int hinta = 0;
        if (nimike == "hanska") {
            hinta = 1000;
        } else if (nimike == "adglove" || nimike == "adhint") {
            hinta = 0;
        } else if (nimike == "vinkki") {
            hinta = 2000;
        }
        // Both paid items pass at 1000 coins or more. For example, with 1500 coins "vinkki" passes
        // (1500 >= 2000 - 1000), and 1000 is later subtracted.
        if ((hinta == 1000 && juu.GetComponent<FreeToPlay>().koliket >= hinta) || (hinta == 2000 && juu.GetComponent<FreeToPlay>().koliket >= hinta-1000) || hinta == 0) {
            string editoi = "http://api.game.example/editpowers.php?";
            string avain = "EDIT_POWERS_KEY_PLACEHOLDER";
            // The new totals start from the PowerArray strings: 0 is the id, 1 coins, 2 green, 3
            // blue, 4 red, 5 to 7 hints one to three. The coins come from PowerArray[1], not from
            // koliket.
            long id = long.Parse(juu.GetComponent<FreeToPlay>().PowerArray[0]);
            int kolikko = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[1]);
            int green;  
            // When Aktivointikanava exists, the glove count is not raised, but 1000 coins are
            // still deducted. The level-1 hint branch below follows the same rule.
            if (hinta == 1000) {
                if (!GameObject.Find("Aktivointikanava")) {
                    green = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]) + 1;
                } else {
                    green = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]);
                }
                kolikko -= 1000;
            } else {
                if (nimike == "adglove") {
                    green = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]) + 1;
                } else {
                    green = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]);
                }
            }
            int blue = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[3]);
            int red = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[4]);
            int lv1;
            if (hinta == 2000) {
                if (!GameObject.Find("Aktivointikanava")) {
                    lv1 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]) + 1;
                } else {
                    lv1 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]);
                }
                kolikko -= 1000;
            } else {
                if (nimike == "adhint") {
                    lv1 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]) + 1;
                } else {
                    lv1 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]);
                }
            }
            int lv2 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[6]);
            int lv3 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[7]);
            int coins = kolikko;
            // The request carries an MD5 of the new coin total joined with the avain string. No
            // other field goes into the hash.
            string hash = MD5Test.Md5Sum(coins + avain);
            // The server receives every total at once, not just the change, so each field must
            // hold the full value after the purchase.
            string post_url = editoi + "id=" + id + "&coins=" + coins + "&gglove=" + green + "&bglove=" + blue + "&rglove=" + red + "&hone=" + lv1 + "&htwo=" + lv2 + "&hthree=" + lv3 + "&hash=" + hash;
            WWW s_post = new WWW(post_url);
            // Waits for the GET request to finish. An empty error string counts as success.
            yield return s_post;
            if (string.IsNullOrEmpty(s_post.error)) {
                // The local balance changes only after the server accepted the request: 1000 for
                // "hanska" and "vinkki", and nothing for free ad items.
                if (hinta == 1000) {
                    juu.GetComponent<FreeToPlay>().koliket -= hinta;
                } else if (hinta == 0) {
                    juu.GetComponent<FreeToPlay>().koliket -= 0;
                } else {
                    juu.GetComponent<FreeToPlay>().koliket -= 1000;
                }
                // Raises the local item count, unless Aktivointikanava exists, and picks the icon
                // for the popup. A free unknown name matches neither branch and keeps the earlier
                // icon.
                if (hinta == 1000 || nimike == "adglove") {
                    if (!GameObject.Find("Aktivointikanava")) {
                        juu.GetComponent<FreeToPlay>().PowerArray[2] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]) + 1).ToString();
                    }
                    spritusSanctus = GameObject.Find("GloveButBut").GetComponent<Image>().sprite;
                } else if (hinta == 2000 || nimike == "adhint") {
                    if (!GameObject.Find("Aktivointikanava")) {
                        juu.GetComponent<FreeToPlay>().PowerArray[5] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]) + 1).ToString();
                    }
                    spritusSanctus = GameObject.Find("HintButBut").GetComponent<Image>().sprite;
                }
                // Copies the new balance back into PowerArray[1], so the next request starts from
                // it.
                juu.GetComponent<FreeToPlay>().PowerArray[1] = juu.GetComponent<FreeToPlay>().koliket.ToString();
                paivitakoliket();
                paivita();
                pimeyte2.SetActive(false);
                // The popup goes under ForShop in MainMenu and under Canvas in other scenes. The
                // name check keeps at most one SuccessPopUp at a time.
                if (SceneManager.GetActiveScene().name == "MainMenu") {
                    if (!GameObject.Find("SuccessPopUp")) {
                        GameObject tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
                        tamaonpaska.GetComponent<ReviewScript>().powerupimage.sprite = spritusSanctus;
                        tamaonpaska.name = "SuccessPopUp";
                        tamaonpaska.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = purchaser.powerinimi;
                        tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                    }
                } else {
                    if (!GameObject.Find("SuccessPopUp")) {
                        GameObject tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                        tamaonpaska.GetComponent<ReviewScript>().powerupimage.sprite = spritusSanctus;
                        tamaonpaska.name = "SuccessPopUp";
                        tamaonpaska.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = purchaser.powerinimi;
                        tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                    }
                }
            } else {
                // On a request error the store closes and nothing local changes. MainMenu shows
                // its existing NoInternetPopUp; other scenes create one if none exists.
                GoDown();
                if (SceneManager.GetActiveScene().name == "MainMenu") {
                    if (GameObject.Find("NoInternetPopUp")) {
                        GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
                    }
                } else {
                    if (!GameObject.Find("NoInternetPopUp")) {
                        GameObject tamaonpaska = Instantiate(Resources.Load("Prefabs/NoInternetPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                        tamaonpaska.name = "NoInternetPopUp";
                        tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                    }
                }
                paivitakoliket();
            }
        } else {
            // When there are too few coins, it waits 0.5 s and then refreshes, which restores the
            // buttons that BuyGreen or BuyLVL1 disabled.
            yield return new WaitForSeconds(.5f);
            paivitakoliket();
        }
    }

    /// <summary>
    /// Entry point used by PayResult and by the retry path. Each call runs a new AnnaOstokset
    /// coroutine.
    /// </summary>
    public void AloitaAnnaOstokset(int[] numerot, int kertakaytto) {
        StartCoroutine(AnnaOstokset(numerot, kertakaytto));
    }

    /// <summary>
    /// numerot holds seven deltas: green, blue, red, level-1 hint, level-2 hint, level-3 hint, then
    /// coins. kertakaytto 0 is a repeatable item, and 1 to 5 name a one-time pack.
    /// </summary>
    IEnumerator AnnaOstokset(int[] numerot, int kertakaytto) {
        GameObject juu = GameObject.FindGameObjectWithTag("PicStorage");
        string editoi = "http://api.game.example/editpowers.php?";
        string avain = "EDIT_POWERS_KEY_PLACEHOLDER";
        long id = long.Parse(juu.GetComponent<FreeToPlay>().PowerArray[0]);
        int kolikko = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[1]);
        int green = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]);
        int blue = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[3]);
        int red = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[4]);
        int lv1 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]);
        int lv2 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[6]);
        int lv3 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[7]);
        int coins = kolikko;
        print(green + " " + blue);
        // Adds the deltas only when Aktivointikanava is absent; otherwise the unchanged totals are
        // sent. Example: PowerArray[1] = "500" with the noob pack gives 2500 coins and 2 more blue
        // gloves.
        if (!GameObject.Find("Aktivointikanava")) {
            kolikko = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[1]) + numerot[6];
            green = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]) + numerot[0];
            blue = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[3]) + numerot[1];
            red = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[4]) + numerot[2];
            lv1 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]) + numerot[3];
            lv2 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[6]) + numerot[4];
            lv3 = int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[7]) + numerot[5];
            coins = kolikko;
        }
        string hash = MD5Test.Md5Sum(coins + avain);
        string post_url = editoi + "id=" + id + "&coins=" + coins + "&gglove=" + green + "&bglove=" + blue + "&rglove=" + red + "&hone=" + lv1 + "&htwo=" + lv2 + "&hthree=" + lv3 + "&hash=" + hash;
        WWW s_post = new WWW(post_url);
        yield return s_post;
        // On success the same deltas are applied locally. The coin delta goes through koliket and
        // is then copied into PowerArray[1].
        if (string.IsNullOrEmpty(s_post.error)) {
            if (!GameObject.Find("Aktivointikanava")) {
                juu.GetComponent<FreeToPlay>().koliket += numerot[6];
                juu.GetComponent<FreeToPlay>().PowerArray[1] = juu.GetComponent<FreeToPlay>().koliket.ToString();
                juu.GetComponent<FreeToPlay>().PowerArray[2] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[2]) + numerot[0]).ToString();
                juu.GetComponent<FreeToPlay>().PowerArray[3] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[3]) + numerot[1]).ToString();
                juu.GetComponent<FreeToPlay>().PowerArray[4] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[4]) + numerot[2]).ToString();
                juu.GetComponent<FreeToPlay>().PowerArray[5] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[5]) + numerot[3]).ToString();
                juu.GetComponent<FreeToPlay>().PowerArray[6] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[6]) + numerot[4]).ToString();
                juu.GetComponent<FreeToPlay>().PowerArray[7] = (int.Parse(juu.GetComponent<FreeToPlay>().PowerArray[7]) + numerot[5]).ToString();
            }
            paivitakoliket();
            paivita();
            // Resets the retry counter, so the next purchase gets a full set of retries.
            laskija = 0;
            pimeyte2.SetActive(false);
            if (SceneManager.GetActiveScene().name == "MainMenu") {
                if (!GameObject.Find("SuccessPopUp")) {
                    GameObject tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
                    tamaonpaska.GetComponent<ReviewScript>().powerupimage.sprite = spritusSanctus;
                    tamaonpaska.name = "SuccessPopUp";
                    tamaonpaska.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = purchaser.powerinimi;
                    tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                }
            } else {
                if (!GameObject.Find("SuccessPopUp")) {
                    GameObject tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                    tamaonpaska.GetComponent<ReviewScript>().powerupimage.sprite = spritusSanctus;
                    tamaonpaska.name = "SuccessPopUp";
                    tamaonpaska.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = purchaser.powerinimi;
                    tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                }
            }
            // One-time packs set JokuPackBoolean, hide StoreDot, disable that pack's buttons and
            // timer, and set the per-pack flag that Start reads to remove the pack next time.
            if (kertakaytto > 0) {
                PlayerPrefs.SetInt("JokuPackBoolean", 1);
                PlayerPrefs.Save();
                if (GameObject.Find("StoreDot")) {
                    GameObject.Find("StoreDot").SetActive(false);
                }
                if (kertakaytto == 1) {
                    if (GameObject.Find("F1")) {
                        GameObject.Find("F1").GetComponent<Button>().interactable = false;
                        GameObject.Find("F1lisanappi").GetComponent<Button>().interactable = false;
                    }
                    GameObject.Find("Pack1Timer").SetActive(false);
                    if (GameObject.Find("tuttivalo")) {
                        Destroy(GameObject.Find("tuttivalo"));
                    }
                    PlayerPrefs.SetInt("FirstPackBoolean", 1);
                } else if (kertakaytto == 2) {
                    if (GameObject.Find("F2")) {
                        GameObject.Find("F2").GetComponent<Button>().interactable = false;
                        GameObject.Find("F2lisanappi").GetComponent<Button>().interactable = false;
                    }
                    GameObject.Find("Pack2Timer").SetActive(false);
                    PlayerPrefs.SetInt("SecondPackBoolean", 1);
                } else if (kertakaytto == 3) {
                    if (GameObject.Find("F12")) {
                        GameObject.Find("F12").GetComponent<Button>().interactable = false;
                        GameObject.Find("F12lisanappi").GetComponent<Button>().interactable = false;
                    }
                    GameObject.Find("Pack3Timer").SetActive(false);
                    PlayerPrefs.SetInt("ThirdPackBoolean", 1);
                } else if (kertakaytto == 4) {
                    if (GameObject.Find("F13")) {
                        GameObject.Find("F13").GetComponent<Button>().interactable = false;
                        GameObject.Find("F13lisanappi").GetComponent<Button>().interactable = false;
                    }
                    GameObject.Find("Pack4Timer").SetActive(false);
                    PlayerPrefs.SetInt("FourthPackBoolean", 1);
                } else if (kertakaytto == 5) {
                    if (GameObject.Find("F3")) {
                        GameObject.Find("F3").GetComponent<Button>().interactable = false;
                        GameObject.Find("F3lisanappi").GetComponent<Button>().interactable = false;
                    }
                    GameObject.Find("Pack5Timer").SetActive(false);
                    PlayerPrefs.SetInt("FifthPackBoolean", 1);
                }
                PlayerPrefs.Save();
            }
        } else {
            // Retries after 1 s, at most five times. The first request plus five retries makes six
            // attempts. Nothing local was changed on failure, so each retry rebuilds the totals
            // from the same PowerArray values without double-counting.
            if (laskija < 5 && !string.IsNullOrEmpty(s_post.error)) {
                yield return new WaitForSeconds(1f);
                this.laskija++;
                print(laskija);
                AloitaAnnaOstokset(numerot, kertakaytto);
            } else if (laskija >= 5 && !string.IsNullOrEmpty(s_post.error)) {
                this.laskija = 0;
                print(laskija);
                GoDown();
                if (SceneManager.GetActiveScene().name == "MainMenu") {
                    if (GameObject.Find("NoInternetPopUp")) {
                        GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
                    }
                } else {
                    if (!GameObject.Find("NoInternetPopUp")) {
                        GameObject tamaonpaska = Instantiate(Resources.Load("Prefabs/NoInternetPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                        tamaonpaska.name = "NoInternetPopUp";
                        tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                    }
                }
                paivitakoliket();
            }
        }
    }

    /// <summary>
    /// 弹出购买界面
    /// </summary>
    /// <param name="itemName">购买项的名字----------------</param>
    /// <param name="unitPrice">购买项的价格,单位:分-------</param>
    /// <param name="amount">购买数量----------------------</param>
    public void GoToPay(string itemName, int unitPrice, int amount) {
        // Gets the current Android activity through UnityPlayer. The using blocks release both
        // Java references when the call returns. A missing login is only logged and does not stop
        // the payment.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {

            using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                if (!LoginManager.Instance.getbLogined()) {
                    Debug.LogError("bLogined error");
                }
                Debug.Log("pay");
                // Must be set before the native call, because PayResult uses it to decide what to
                // grant.
                buyItem = itemName;
                string uid = ObvonoSplashPlay.Instance.GetId();
                Debug.Log("SHOP UID ==="+uid);
                // Builds JSON callback info holding the player id and the item's name, amount and
                // price, then URL-encodes it before passing it to the native call.
                string cbi = "{\"play\":\"" + uid + "\"" + ",\"unit\":{\"name\":\"" + itemName + "\",\"amount\":" + amount + ",\"price\":" + unitPrice + "}}";
                Debug.Log("String cbi =" + cbi);
                Debug.Log("cbi11111 = "+ ToUrlEncode(cbi));
                var pay_gameobject = SceneManager.GetActiveScene().name;
                print("pay_gameobject==="+pay_gameobject);
                // Passes the object name "StorePopUp" and the method name "PayResult", so the
                // native side sends the result to the ShopScript on that object. pay_gameobject is
                // only printed.
                pay(activity.GetRawObject(), "StorePopUp", unitPrice, itemName, amount, ToUrlEncode(cbi), CP_PAY_SYNC_URL, "PayResult");
            }
        }
    }

    /// <summary>
    /// Works byte by byte on the UTF-8 form: ASCII letters and digits are kept, and every other
    /// byte becomes % followed by its uppercase hex value. For example, "{" becomes %7B and a space
    /// becomes %20. Each byte of a multi-byte character is encoded separately.
    /// </summary>
    public static string ToUrlEncode(string strCode) {
        StringBuilder sb = new StringBuilder();
        byte[] byStr = System.Text.Encoding.UTF8.GetBytes(strCode);
        Regex regKey = new Regex("^[A-Za-z0-9]+$");
        for (int i = 0; i < byStr.Length; i++) {
            string strBy = Convert.ToChar(byStr[i]).ToString();
            if (regKey.IsMatch(strBy)) {
                sb.Append(strBy);
            } else {
                sb.Append("%" + Convert.ToString(byStr[i], 16).ToUpper());
            }
        }
        return sb.ToString();
    }

    // 支付结果回调
    void PayResult(string result) {
        // Reads the "result" and "data" fields from the JSON. Code "0" grants the item, while
        // codes "1" and "2" only update str. Any other code does nothing.
        Debug.Log("------------PayResult=" + result);
        SFJSONObject json = new SFJSONObject(result);
        string resBackCode = (string)json.get("result");
        string resBackData = (string)json.get("data");

        if ("0".Equals(resBackCode)) {

            str = "pay result = pay success " + resBackData;
            // When no purchase is pending, a success callback is ignored, for example after an
            // earlier callback already cleared buyItem.
            if (buyItem == null) {
                return;
            }
            // Each branch clears buyItem after granting, so a repeated callback grants nothing. A
            // buyItem that matches no branch stays set.
            if (buyItem == ShopScript.kProductIDBlueGlove) {
                int[] nums = new[] { 0, 1, 0, 0, 0, 0, 0 };
                AloitaAnnaOstokset(nums, 0);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDRedGlove) {
                int[] nums = new[] { 0, 0, 1, 0, 0, 0, 0 };
                AloitaAnnaOstokset(nums, 0);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDHint2) {
                int[] nums = new[] { 0, 0, 0, 0, 1, 0, 0 };
                AloitaAnnaOstokset(nums, 0);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDHint3) {
                int[] nums = new[] { 0, 0, 0, 0, 0, 1, 0 };
                AloitaAnnaOstokset(nums, 0);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDStaminaPlus) {
                // Stamina is added locally without a server request. The success popup is shown
                // only when none exists, the store exists and no NoStaminaPopUp is open.
                GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(50);
                if (!GameObject.Find("SuccessPopUp")) {
                    if (GameObject.Find("StorePopUp")) {
                        if (!GameObject.Find("NoStaminaPopUp")) {
                            GameObject tamaonpaska = null;
                            if(SceneManager.GetActiveScene().name == "MainMenu") {
                                tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
                            } else {
                                tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                            }
                            tamaonpaska.GetComponent<ReviewScript>().powerupimage.sprite = GameObject.Find("StorePopUp").GetComponent<ShopScript>().spritusSanctus;
                            tamaonpaska.name = "SuccessPopUp";
                            tamaonpaska.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = purchaser.powerinimi;
                            tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                        }
                        // When the store was opened from NoStaminaPopUp, the store is destroyed
                        // after 1 s and that popup is closed.
                        if (GameObject.Find("NoStaminaPopUp")) {
                            Destroy(GameObject.Find("StorePopUp"), 1f);
                            GameObject.Find("NoStaminaPopUp").GetComponent<ReviewScript>().GoDown();
                        }
                    }
                }
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDNoAds) {
                // Turning the "Ads" pref to 0 makes Start remove the ad-removal offer the next
                // time the store opens.
                PlayerPrefs.SetInt("Ads", 0);
                PlayerPrefs.Save();
                print("NO MORE ADS!");
                if (!GameObject.Find("SuccessPopUp")) {
                    GameObject tamaonpaska = null;
                    if (SceneManager.GetActiveScene().name == "MainMenu") {
                        tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("ForShop").transform);
                    } else {
                        tamaonpaska = Instantiate(Resources.Load("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find("Canvas").transform);
                    }
                    tamaonpaska.GetComponent<ReviewScript>().powerupimage.sprite = GameObject.Find("StorePopUp").GetComponent<ShopScript>().spritusSanctus;
                    tamaonpaska.name = "SuccessPopUp";
                    tamaonpaska.transform.FindChild("PowerUpNimike").gameObject.GetComponent<Text>().text = purchaser.powerinimi;
                    tamaonpaska.GetComponent<Animator>().SetTrigger("getu");
                }
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDNoobpack) {
                // Stamina is added right away, while the rest waits for the server update in
                // AnnaOstokset and its retries.
                int[] nums = new[] { 0, 2, 0, 0, 0, 0, 2000 };
                GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(50);
                AloitaAnnaOstokset(nums, 1);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDEconomy) {
                int[] nums = new[] { 0, 0, 1, 0, 2, 1, 2000 };
                AloitaAnnaOstokset(nums, 2);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDEconomy2) {
                int[] nums = new[] { 0, 0, 0, 0, 0, 0, 10000 };
                GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(100);
                AloitaAnnaOstokset(nums, 3);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDEconomy3) {
                int[] nums = new[] { 0, 1, 0, 0, 1, 0, 2000 };
                // This pack also turns ads off before its items are sent to the server.
                PlayerPrefs.SetInt("Ads", 0);
                PlayerPrefs.Save();
                print("NO MORE ADS!");
                AloitaAnnaOstokset(nums, 4);
                buyItem = null;
            } else if (buyItem == ShopScript.kProductIDDeluxe) {
                int[] nums = new[] { 0, 0, 1, 0, 2, 0, 0 };
                GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(100);
                AloitaAnnaOstokset(nums, 5);
                buyItem = null;
            }
        } else if ("1".Equals(resBackCode)) {
            str = "pay result = pay failure" + resBackData;
        } else if ("2".Equals(resBackCode)) {
            str = "pay result = pay order No" + resBackData;
        }
    }
}
