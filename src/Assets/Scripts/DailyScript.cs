/*
 * Runs the daily login bonus for the menu, using a day counter (laskuri) from 0 to 30 that is kept
 * in PlayerPrefs as "PaivaLaskuri". KatsoPaiva is the entry point: it loads the counter, removes
 * milestone markers already passed, and starts EkaBonus on the first claim or PaivaBonus
 * afterwards. Both coroutines ask the server for the time, send the new coin and power-up totals,
 * and on success update PowerArray on the PicStorage object, store the claim date as "DailyDay",
 * and start a pointer animation. That animation ends in TaioPalkinnot, which writes the reward
 * text and saves the counter. LateUpdate shows a countdown from "DailyDay" to the next claim, and
 * GoDown closes the panel, resetting the counter once it has reached 30.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class DailyScript : MonoBehaviour {

	/// <summary>
	/// Streak day count, read from "PaivaLaskuri" in KatsoPaiva; PaivaBonus clamps it to 30, and
	/// OsoitinJatkaa may lower it to the milestone just reached.
	/// </summary>
	private int laskuri;

	public GameObject bonus1;
	public GameObject bonus2;
	public GameObject bonus3;

	public Sprite hanskalv2;
	public Sprite hanskalv3;
	public Sprite hinttilv2;
	public Sprite hinttilv3;
	public Text bonusteksti;

	public GameObject osoitin;

	public Text osoitinteksti;

	/// <summary>
	/// Days past the milestone that OsoitinJatkaa clamped laskuri to; TaioPalkinnot adds it back
	/// into the coin text and the saved counter, then zeroes it.
	/// </summary>
	public int erotus;

	/// <summary>
	/// The 24-hour window that LateUpdate counts down from the stored "DailyDay" midnight.
	/// </summary>
	TimeSpan erotus2 = new TimeSpan (24, 0, 0);

	public GameObject aikaa;

	/// <summary>
	/// Replaced in Awake by the object tagged "PicStorage", whose FreeToPlay.PowerArray holds the
	/// id at index 0, coins at 1, and the seven other values sent to the server at 2 to 7.
	/// </summary>
	public GameObject talletuspaikka;

	/// <summary>
	/// Midnight of the last claimed day, parsed from "DailyDay" in PaivaBonus; KatsoPaiva first
	/// sets it to today's local midnight.
	/// </summary>
	DateTime lastbonus;

	public Sprite hinttilevel1;
	public Sprite hanskalevel1;

	/// <summary>
	/// Closes the bonus panel and is also the failure path of both server coroutines.
	/// </summary>
	public void GoDown()
	{
		if(GameObject.Find("hehku"))
		{
			GameObject.Find("hehku").GetComponent<Image>().enabled = false;
		}

		// Below 30 the panel only animates away and the DailyBonus button is re-enabled; at 30 the
		// streak is over and the counter starts again from 0.
		if(laskuri < 30)
		{

		GetComponent<Animator>().SetTrigger("godo");
		bonusteksti.gameObject.transform.parent.gameObject.GetComponent<Animator>().SetTrigger("godo");
        GameObject.Find("DailyBonus").GetComponent<Button>().enabled = true;
		}
        else
        {
            // Saved at once so that the next KatsoPaiva goes down the EkaBonus path.
            laskuri = 0;
            PlayerPrefs.SetInt("PaivaLaskuri", laskuri);
            PlayerPrefs.Save();
            StartCoroutine(Jees());
        }
	}

    /// <summary>
    /// Plays the same closing triggers as GoDown, then waits 0.5 s so the animation can run before
    /// MenuManager returns to the menu.
    /// </summary>
    IEnumerator Jees()
    {
        GetComponent<Animator>().SetTrigger("godo");
        bonusteksti.gameObject.transform.parent.gameObject.GetComponent<Animator>().SetTrigger("godo");
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("UI").GetComponent<MenuManager>().BackToMenul();
    }
		

	//kolikoiden alkuarvon ja päivän bonuksen asetus, ensimmäisellä kerralla
	//Näitä on kaksi samanlaista

    IEnumerator EkaBonus()
    {
		string jeesus = "http://game-server.example/gettime.php";
		WWW hs_post = new WWW(jeesus);
		yield return hs_post;
		// A response without ':' is treated as no time received, and it goes to the no-internet
		// branch at the bottom.
		if(hs_post.text.Contains(":"))
		{	
			DateTime verrokki = DateTime.Parse(hs_post.text);
			// The parsed server time is shifted by the device's current UTC offset, so the stored
			// day follows the local calendar that LateUpdate compares against with DateTime.Now.
			verrokki += System.TimeZone.CurrentTimeZone.GetUtcOffset(verrokki);
			print(verrokki);


		string editoi = "http://game-server.example/editpowers.php?";
		string avain = "SECRET_KEY_PLACEHOLDER";
		// The first claim sends coins + 100 and leaves every other PowerArray value unchanged;
		// int.Parse throws if an entry is not numeric.
		int kolikko = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[1]) + 100;
		long id = long.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[0]);
		int coins = kolikko;
		int green = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[2]);
		int blue = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[3]);
		int red = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[4]);
		int lv1 = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[5]);
		int lv2 = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[6]);
		int lv3 = int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[7]);
		// The hash is the MD5 of the coin total joined to the key string, so it covers only the
		// coin value and none of the other parameters.
		string hash = MD5Test.Md5Sum(coins + avain);
		string post_url = editoi + "id=" + id + "&coins=" + coins + "&gglove=" + green + "&bglove=" + blue + "&rglove=" + red + "&hone=" + lv1 + "&htwo=" + lv2 + "&hthree=" + lv3 +
			"&hash=" + hash;
		
		// Post the URL to the site and create a download object to get the result.
		WWW s_post = new WWW(post_url);
		yield return s_post;
		
		if (string.IsNullOrEmpty(s_post.error))
		{
				// Local state changes only after the server accepted the request, so a failed
				// request leaves coins and the counter as they were.
				string kolikotTeksti = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[1]) + 100).ToString();
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[1] = kolikotTeksti;
				GameObject.Find("CText").GetComponent<Text>().text = kolikko.ToString();
				talletuspaikka.GetComponent<FreeToPlay>().koliket += 100;
                // Only the date at 00:00 is stored, so the next day's claim opens at local
                // midnight and not 24 hours after this claim.
                PlayerPrefs.SetString("DailyDay", new System.DateTime(verrokki.Year, verrokki.Month, verrokki.Day, 0, 0, 0).ToString());
                PlayerPrefs.Save();
                // The counter becomes 1 here but is not saved yet; TaioOsoitin → TaioPalkinnot
                // saves it. The coin text shows 1*50+50 = 100, matching the amount added.
                laskuri++;
				StartCoroutine(TaioOsoitin());
                GameObject.Find("DailyBonus").GetComponent<Button>().enabled = true;

        }
		else
		{
				GoDown();
				if(GameObject.Find("NoInternetPopUp"))
				{
					GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
				}
			}
		}
		else
		{
				// No time was received, so the panel closes and, if the popup exists in the scene,
				// its "getu" trigger shows it.
				GoDown();
				if(GameObject.Find("NoInternetPopUp"))
				{
					GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
				}
		}
	}
	
	void LateUpdate()
	{
        if(PlayerPrefs.HasKey("DailyDay"))
        {
        // Time elapsed since the stored claim midnight, minus 24 h, gives the time left. For
        // example, if the claim was at 00:00 and it is now 18:30:15, the display is 05:29:45.
        TimeSpan erotus1 = System.DateTime.Now - System.DateTime.Parse(PlayerPrefs.GetString("DailyDay"));
        TimeSpan erotus3 = erotus2 - erotus1;
		// After 24 h the remainder is negative, so its Hours, Minutes and Seconds turn negative or
		// zero and the display falls back to 00:00:00.
		if(erotus3.Minutes >= 0 && erotus3.Seconds >= 0 && erotus3.Hours >= 0)
		{
			aikaa.GetComponent<Text>().text = erotus3.Hours.ToString("00")+":"
				+ erotus3.Minutes.ToString("00") +":"
				+ erotus3.Seconds.ToString("00");
		}
		else
		{
			aikaa.GetComponent<Text>().text = "00:00:00";
		}
	}
}


	//Kolikoiden ja bonuskortin palkinnon määrittelys aikojen kepulla, ei ensimmäisellä kerralla

    IEnumerator PaivaBonus()
    {
        // The pointer starts on the slot for the current day; slots are named "2 (n)" with n being
        // the day number.
        osoitin.GetComponent<RectTransform>().position = GameObject.Find("2 (" + laskuri + ")").GetComponent<RectTransform>().position;
		string jeesus = "http://game-server.example/gettime.php";
		WWW hs_post = new WWW(jeesus);
		yield return hs_post;
		if(hs_post.text.Contains(":"))
		{	
			DateTime verrokki = DateTime.Parse(hs_post.text);
			verrokki += System.TimeZone.CurrentTimeZone.GetUtcOffset(verrokki);
			print(verrokki);
        // Parsed with the same default culture as the DateTime.ToString that wrote it.
        lastbonus = DateTime.Parse(PlayerPrefs.GetString("DailyDay"));
			print(verrokki + " - " + lastbonus);


        // Only whole days count: the same calendar day gives Days = 0 and no bonus.
        TimeSpan erotus = verrokki - lastbonus;

        if (erotus.Days >= 1)
        {

			string editoi = "http://game-server.example/editpowers.php?";
			string avain = "SECRET_KEY_PLACEHOLDER";

			// Keeps the old counter so that milestone checks can tell whether a threshold was
			// crossed now, and so the failure branch can restore it.
			int muistipaikka = laskuri;

            // Missed days all count toward the streak. For example, day 5 plus 3 days gives 8, and
            // any result over 30 is capped at 30.
            laskuri = laskuri + erotus.Days;

            if (laskuri >= 30)
            {
                laskuri = 30;
            }

            int lisakoliket;

            //kolikot
            if (laskuri < 30)
            {
                // The coin bonus grows by 50 per streak day. For example, day 6 gives 6*50+50 =
                // 350 coins; day 30 gives no coins, only power-ups.
                lisakoliket = laskuri * 50 + 50;
            }
            else
            {
                lisakoliket = 0;
            }

			string id = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[0];
			string coins = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[1]) + lisakoliket).ToString();
			string red;
			string lv3;
			// Each milestone grant needs the new day inside its range and the old day below the
			// threshold, so it is paid once. For example, 13 → 15 gives one red and one lv3, while
			// 15 → 16 gives none; day 30 gives two of each.
			if (laskuri >= 14 && laskuri < 30 && muistipaikka < 14)
			{
				red = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[4]) + 1).ToString();
				lv3 = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[7]) + 1).ToString();
			}
			else if (laskuri >= 30)
			{
				red = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[4]) + 2).ToString();
				lv3 = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[7]) + 2).ToString();
			}
			else
			{
				red = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[4];
				lv3 = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[7];
			}

			string green;
			string lv1;
			// For example, 1 → 2 adds one green and one lv1, and 2 → 3 adds nothing because
			// muistipaikka is already 2.
			if (laskuri >= 2 && laskuri < 7 && muistipaikka < 2)
			{
				green = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[2]) + 1).ToString();
				lv1 = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[5]) + 1).ToString();
			}
			else
			{
				green = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[2];
				lv1 = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[5];
			}

			string blue;
			string lv2;
			if (laskuri >= 7 && laskuri < 14 && muistipaikka < 7)
			{
				blue = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[3]) + 1).ToString();
				lv2 = (int.Parse(talletuspaikka.GetComponent<FreeToPlay>().PowerArray[6]) + 1).ToString();
			}
			else
			{
				blue = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[3];
				lv2 = talletuspaikka.GetComponent<FreeToPlay>().PowerArray[6];
			}

			// All values are strings here; coins already includes lisakoliket.
			string hash = MD5Test.Md5Sum(coins + avain);
			string post_url = editoi + "id=" + id + "&coins=" + coins + "&gglove=" + green + "&bglove=" + blue + "&rglove=" + red + "&hone=" + lv1 + "&htwo=" + lv2 + "&hthree=" + lv3 +
				"&hash=" + hash;
		
			// Post the URL to the site and create a download object to get the result.
			WWW s_post = new WWW(post_url);
			yield return s_post;
		
			if (string.IsNullOrEmpty(s_post.error))
			{
				//PowerArrayn arvojen muutos
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[1] = coins;
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[2] = green;
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[3] = blue;
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[4] = red;
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[5] = lv1;
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[6] = lv2;
				talletuspaikka.GetComponent<FreeToPlay>().PowerArray[7] = lv3;

                // Written only after a successful send, so a failed request can be retried the
                // same day.
                PlayerPrefs.SetString("DailyDay", new System.DateTime(verrokki.Year, verrokki.Month, verrokki.Day, 0, 0, 0).ToString());
                PlayerPrefs.Save();
                
					//Estää oikeaa nappia muuttamasta numeroita kun palataan menuun
                GameObject.Find("TakasBut").GetComponent<Button>().interactable = false;

                // koliket is set from the same string that was sent, keeping the counter,
                // PowerArray[1] and CText in agreement.
                talletuspaikka.GetComponent<FreeToPlay>().koliket = int.Parse(coins);
                GameObject.Find("CText").GetComponent<Text>().text = talletuspaikka.GetComponent<FreeToPlay>().koliket.ToString();


                // OsoitinJatkaa makes TakasBut interactable again after the animation and saves
                // the counter through TaioPalkinnot.
                StartCoroutine(OsoitinJatkaa());
			}
			else
			{
					// Undoes the increment so the in-memory counter matches the saved value.
					laskuri = muistipaikka;
					GoDown();
					if(GameObject.Find("NoInternetPopUp"))
					{
						GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
					}
				}
		}
		else
		{
            // Already claimed today: the panel stays open and both buttons become usable again.
            GameObject.Find("DailyBonus").GetComponent<Button>().enabled = true;
            GameObject.Find("TakasBut").GetComponent<Button>().interactable = true;
			}
		}
		else
		{
				GoDown();
				if(GameObject.Find("NoInternetPopUp"))
				{
					GameObject.Find("NoInternetPopUp").GetComponent<Animator>().SetTrigger("getu");
				}
		}
	}

	void Awake()
	{
		// Whatever object was assigned in the Inspector is replaced by the tagged PicStorage
		// object.
		talletuspaikka = GameObject.FindGameObjectWithTag("PicStorage");
		Resources.UnloadUnusedAssets();

	}

	//Meidän päivittäisen bonuksen tutkimista, muiden olion kytkemistä pois päältä ja päivityksien määrittelyä
	public void KatsoPaiva()
	{
        bonus2.SetActive(false);
        bonus3.SetActive(false);



        // The first run creates the key with 0, which selects EkaBonus below.
        if (PlayerPrefs.HasKey("PaivaLaskuri")) { }
        else { PlayerPrefs.SetInt("PaivaLaskuri", 0); PlayerPrefs.Save(); }
        laskuri = PlayerPrefs.GetInt("PaivaLaskuri");


        // Markers for milestones already passed are removed; OsoitinJatkaa later checks which ones
        // still exist to tell whether a milestone is new.
        if (laskuri >= 2) { Destroy(GameObject.Find("Palkinto1")); }
        if (laskuri >= 7) { Destroy(GameObject.Find("Palkinto2")); }
        if (laskuri >= 14) { Destroy(GameObject.Find("Palkinto3")); }
        if (laskuri >= 30) { Destroy(GameObject.Find("Palkinto4")); }

        osoitinteksti.text = laskuri.ToString();

        // Overwritten by PaivaBonus from "DailyDay" before it is used.
        lastbonus = new DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0);

        // A negative stored counter starts neither coroutine.
        if (laskuri == 0)
	        {
                osoitin.GetComponent<RectTransform>().position = GameObject.Find("2 (" + 1 + ")").GetComponent<RectTransform>().position;
                StartCoroutine(EkaBonus());
	        }
	        else if (laskuri > 0)
	        {
                print(laskuri);
                StartCoroutine(PaivaBonus());
	        }
	}



    //Animaatiosiirtymä
    IEnumerator OsoitinJatkaa() 
	{
		// Step size per frame in world units, so how long the pointer takes depends on the
		// distance between slots.
		float speed = 0.01f;
		bool jes = true;

         yield return new WaitForSeconds(0.5f);

        while (jes)
        {

            // The target is looked up every frame by the name "2 (laskuri)", using the counter
            // PaivaBonus already advanced.
            osoitin.GetComponent<RectTransform>().position = Vector2.MoveTowards(osoitin.GetComponent<RectTransform>().position,
                                                             GameObject.Find("2 (" + laskuri + ")").GetComponent<RectTransform>().position,
                                                             speed);

            if (Vector2.Distance(osoitin.GetComponent<RectTransform>().position, GameObject.Find("2 (" + laskuri + ")").GetComponent<RectTransform>().position) < 0.01f)
            {
                jes = false;
            }
            yield return new WaitForEndOfFrame();
        }

        osoitinteksti.text = laskuri.ToString();

        // The first milestone hit whose marker still exists is celebrated. For example, on day 9
        // with Palkinto2 present, erotus = 2 and laskuri = 7, so TaioPalkinnot shows the day-7
        // rewards with (7+2)*50+50 = 500 coins, the same as the 9*50+50 sent to the server.
        if (laskuri >= 30 && GameObject.Find("Palkinto4"))
        {
            erotus = 0;
            laskuri = 30;
            osoitin.GetComponent<Animator>().SetTrigger("napauta");
            GameObject.Find("Palkinto4").GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("Palkinto4").GetComponent<Animator>().enabled = true;
            osoitin.transform.SetAsFirstSibling();
        }
        else if (laskuri >= 14 && GameObject.Find("Palkinto3"))
        {
            // The days beyond 14 are kept in erotus so they are not lost when the counter is
            // clamped to the milestone.
            erotus = laskuri - 14;
            laskuri = 14;
            osoitin.GetComponent<Animator>().SetTrigger("napauta");
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("Palkinto3").GetComponent<Animator>().enabled = true;
            osoitin.transform.SetAsFirstSibling();
        }
        else if (laskuri >= 7 && GameObject.Find("Palkinto2"))
        {
            erotus = laskuri - 7;
            laskuri = 7;
            osoitin.GetComponent<Animator>().SetTrigger("napauta");
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("Palkinto2").GetComponent<Animator>().enabled = true;
            osoitin.transform.SetAsFirstSibling();
        }
        else if (laskuri >= 2 && GameObject.Find("Palkinto1"))
        {
            erotus = laskuri - 2;
            laskuri = 2;
            osoitin.GetComponent<Animator>().SetTrigger("napauta");
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("Palkinto1").GetComponent<Animator>().enabled = true;
            osoitin.transform.SetAsFirstSibling();
        }

        // Gives the milestone animation time to play before the reward panel animator is turned
        // on.
        yield return new WaitForSeconds(0.8f);
        bonusteksti.gameObject.transform.parent.gameObject.GetComponent<Animator>().enabled = true;

        // A normal day plays the card sound, a milestone day of 2, 7 or 14 plays Palkinto3's clip,
        // and day 30 plays nothing more because its sound started earlier.
        if (laskuri != 2 && laskuri != 7 && laskuri != 14 && laskuri != 30)
        {
            GameObject.Find("DailyBonusKortti").GetComponent<AudioSource>().Play();
        }
        else if (laskuri == 2 || laskuri == 7 || laskuri == 14)
        {
            GameObject.Find("Palkinto3").GetComponent<AudioSource>().Play();
        }

        // This call saves laskuri + erotus and must run before the counter is read again.
        TaioPalkinnot();

        yield return new WaitForSeconds(1f);
        GameObject.Find("TakasBut").GetComponent<Button>().interactable = true;

    }

    /// <summary>
    /// Animation for the first claim: the pointer arrives at day 1 and the reward text follows
    /// after 1.5 s.
    /// </summary>
    IEnumerator TaioOsoitin()
    {
        yield return new WaitForSeconds(0.5f);
        osoitin.GetComponent<Animator>().SetTrigger("arrive");
        yield return new WaitForSeconds(1.5f);
        osoitinteksti.text = laskuri.ToString();
        TaioPalkinnot();

        GameObject.Find("DailyBonusKortti").GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1f);
        GameObject.Find("TakasBut").GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Prepares the reward panel for the current counter, shows it with "getu", and saves the
    /// counter. On milestone days it also shows bonus2 and bonus3 with the sprites for that level,
    /// and on day 30 it hides bonus1, since day 30 pays no coins.
    /// </summary>
    public void TaioPalkinnot()
    {
        //arvojen asettelu tuleville sivuille, siihen bonusanimaatioon
        if (laskuri == 2 || laskuri == 7 || laskuri == 14 || laskuri == 30)
        {

            bonus2.SetActive(true);
            bonus3.SetActive(true);

            if (laskuri == 2)
            {
                bonus2.GetComponent<Image>().sprite = hinttilevel1;
                bonus3.GetComponent<Image>().sprite = hanskalevel1;
            }

            if (laskuri == 7)
            {
                bonus2.GetComponent<Image>().sprite = hinttilv2;
                bonus3.GetComponent<Image>().sprite = hanskalv2;
            }

            if (laskuri == 14 || laskuri == 30)
            {
                bonus2.GetComponent<Image>().sprite = hinttilv3;
                bonus3.GetComponent<Image>().sprite = hanskalv3;
            }

            if (laskuri == 30)
            {
                bonus1.SetActive(false);
            }

        }

        string coins = string.Empty;
        string ekapalkinto = string.Empty;
        string tokapalkinto = string.Empty;

        // Language values 1 to 4 choose the labels; any other value leaves them empty, so only
        // numbers appear.
        if (PlayerPrefs.GetInt("Language") == 1)
        {
            coins = "coins";

            if (laskuri == 2)
            {
                ekapalkinto = "Green glove";
                tokapalkinto = "Small clue";
            }
            else if (laskuri == 7)
            {
                ekapalkinto = "Blue glove";
                tokapalkinto = "Medium clue";
            }
            else if (laskuri == 14 || laskuri == 30)
            {
                ekapalkinto = "Red glove";
                tokapalkinto = "Complete clue";
            }
        }
        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            coins = "硬币";
            if (laskuri == 2)
            {
                ekapalkinto = "绿色手套";
                tokapalkinto = "提示2步";
            }
            else if (laskuri == 7)
            {
                ekapalkinto = "蓝色手套";
                tokapalkinto = "提示4步";
            }
            else if (laskuri == 14 || laskuri == 30)
            {
                ekapalkinto = "红色手套";
                tokapalkinto = "完整提示";
            }
        }
        else if (PlayerPrefs.GetInt("Language") == 3)
        {
            coins = "硬幣";
            if (laskuri == 2)
            {
                ekapalkinto = "綠色手套";
                tokapalkinto = "提示2步";
            }
            else if (laskuri == 7)
            {
                ekapalkinto = "藍色手套";
                tokapalkinto = "提示4步";
            }
            else if (laskuri == 14 || laskuri == 30)
            {
                ekapalkinto = "紅色手套";
                tokapalkinto = "完整提示";
            }
        }
        else if (PlayerPrefs.GetInt("Language") == 4)
        {
            coins = "コイン";
            if (laskuri == 2)
            {
                ekapalkinto = "緑色のグローブ";
                tokapalkinto = "小ヒント";
            }
            else if (laskuri == 7)
            {
                ekapalkinto = "青いグローブ";
                tokapalkinto = "中ヒント";
            }
            else if (laskuri == 14 || laskuri == 30)
            {
                ekapalkinto = "赤いグローブ";
                tokapalkinto = "大ヒント";
            }
        }
            // On a normal day laskuri is the full count and erotus is 0. For example, day 4 gives
            // 250 coins.
            bonusteksti.text = (laskuri + erotus) * 50 + 50 + " " + coins;

            if (laskuri == 2)
            {
                bonusteksti.text = (laskuri + erotus) * 50 + 50 + " " + coins + ", "
                    + 1 + " " + ekapalkinto + ", " + 1 + " " + tokapalkinto;
            }

            if (laskuri == 7)
            {
                bonusteksti.text = (laskuri + erotus) * 50 + 50 + " " + coins + ", "
                    + 1 + " " + ekapalkinto + ", " + 1 + " " + tokapalkinto;
            }

            if (laskuri == 14)
            {
                bonusteksti.text = (laskuri + erotus) * 50 + 50 + " " + coins + ", "
                    + 1 + " " + ekapalkinto + ", " + 1 + " " + tokapalkinto;
            }

            // The day-30 text replaces the coin text with two of each item, matching the +2
            // granted in PaivaBonus.
            if (laskuri == 30)
            {
                bonusteksti.text = 2 + " " + ekapalkinto + ", " + 2
                    + " " + tokapalkinto;
            }
        


        bonusteksti.gameObject.transform.parent.gameObject.GetComponent<Animator>().SetTrigger("getu");
        // Adding erotus back restores the real day count that OsoitinJatkaa clamped. erotus is
        // then reset so the next call does not count those days again.
        PlayerPrefs.SetInt("PaivaLaskuri", laskuri + erotus);
        PlayerPrefs.Save();
        erotus = 0;
    }
}
