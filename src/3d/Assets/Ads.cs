using System.Collections;
using UnityEngine;

// Mainokset, "Ads"-objektilla Purchaserin vieressa: valimainos (interstitial), banneri ja palkintovideot (rewarded).
// Mainos latautuu seuraavassa framessa ja naytettaessa se katsotaan loppuun.
// Kun "Ads" on 0 (mainokset ostettu pois), valimainosta ja banneria ei nayteta.
public class Ads : MonoBehaviour
{
    public string rewardedAd; // ladattu palkintovideo, null kunnes latautunut
    public int laskuri; // palkintovideopyynnot; ShopScript.GoDown nollaa
    string interstitial; // ladattu valimainos, null kunnes latautunut
    bool banneri;

    public void RequestInterstitial()
    {
        StartCoroutine(LataaInterstitial());
    }

    IEnumerator LataaInterstitial()
    {
        yield return null;
        interstitial = "interstitial";
    }

    public void Show()
    {
        if (PlayerPrefs.GetInt("Ads") == 1 && interstitial != null)
        {
            interstitial = null;
            print("Interstitial katsottu");
            RequestInterstitial();
        }
    }

    public void Hide()
    {
        banneri = false;
        print("Banneri piiloon");
    }

    public void Unhide()
    {
        if (PlayerPrefs.GetInt("Ads") == 1)
        {
            banneri = true;
            print("Banneri esiin");
        }
    }

    public void RequestRewarded()
    {
        laskuri++;
        StartCoroutine(LataaRewarded());
    }

    IEnumerator LataaRewarded()
    {
        yield return null;
        rewardedAd = "rewarded";
        // Kauppa pyysi videota ennen kuin se oli ladattu (AdStamina, AdGlove, AdHint): naytetaan nyt
        if (PlayerPrefs.GetInt("MoreStaminaAd") == 1 || PlayerPrefs.GetInt("WatchGloves") == 1 || PlayerPrefs.GetInt("WatchHints") == 1)
        {
            ShowRewardedStamina();
        }
    }

    // Palkinto sen mukaan, minka kutsuja asetti: "MoreStaminaAd" +5 staminaa (ReviewScript.PlusViis),
    // "WatchGloves" vihrea hanska, "WatchHints" vinkki (ShopScript.StartAdPrices)
    public void ShowRewardedStamina()
    {
        if (rewardedAd == null)
        {
            RequestRewarded();
            return;
        }
        string palkinto = null;
        if (PlayerPrefs.GetInt("MoreStaminaAd") == 1)
        {
            palkinto = "stamina";
        }
        else if (PlayerPrefs.GetInt("WatchGloves") == 1)
        {
            palkinto = "adglove";
        }
        else if (PlayerPrefs.GetInt("WatchHints") == 1)
        {
            palkinto = "adhint";
        }
        PlayerPrefs.SetInt("MoreStaminaAd", 0);
        PlayerPrefs.SetInt("WatchGloves", 0);
        PlayerPrefs.SetInt("WatchHints", 0);
        PlayerPrefs.Save();
        rewardedAd = null;
        StartCoroutine(Katso(palkinto));
    }

    // Tason lopun video: HandCollide odottaa loppumainos-lipun laskua
    public void ShowRewardedEndLevel()
    {
        rewardedAd = null;
        StartCoroutine(Katso("loppu"));
    }

    IEnumerator Katso(string palkinto)
    {
        yield return null; // video katsotaan loppuun
        if (palkinto == "loppu")
        {
            PlayerPrefs.SetInt("LevelSwitchAd", 0);
            PlayerPrefs.Save();
            GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().loppumainos = false;
        }
        else if (palkinto == "stamina")
        {
            GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().PlusPaljonStaminaa(5);
            if (GameObject.Find("StorePopUp"))
            {
                GameObject.Find("StorePopUp").GetComponent<ShopScript>().pimeyte2.SetActive(false);
            }
            if (GameObject.Find("NoStaminaPopUp"))
            {
                GameObject.Find("NoStaminaPopUp").GetComponent<ReviewScript>().GoDown();
            }
        }
        else if (palkinto != null)
        {
            GameObject.Find("StorePopUp").GetComponent<ShopScript>().StartAdPrices(palkinto);
        }
    }
}
