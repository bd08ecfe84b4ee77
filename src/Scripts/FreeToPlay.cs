/*
 * Tracks a stamina meter, capped at 50 by the regeneration paths, that gains one point every five
 * minutes, keeps it in PlayerPrefs, and downloads a per-player coin count into koliket. Awake
 * either sets up a first run with full stamina or starts CHECKTIMEAFTERSTART, which credits
 * offline time measured from the stored LopetusAika. OnApplicationPause saves state when the app
 * pauses and runs CHECKTIMEAFTERPAUSE when it resumes. LateUpdate drives live regeneration from
 * aloitusaika. Elapsed time uses a remote time reply when that reply contains a colon, and the
 * device clock otherwise.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FreeToPlay : MonoBehaviour
{
	/// <summary>
	/// PlusStamina checks both this value and 50, so regeneration stops at whichever is lower.
	/// </summary>
	public int maxStamina = 50;
	/// <summary>
	/// Starts with eight slots, but a successful download replaces it with however many parts the
	/// reply splits into.
	/// </summary>
	public string[] PowerArray = new string[8];
	public int koliket;
	public int stamina;
	public DateTime aktivointiaika;
	string powerurl = "http://game-server.example/getpowers.php";
	/// <summary>
	/// The year 2000 marks that no pause has been recorded yet. CHECKTIMEAFTERPAUSE does nothing
	/// while the year is still 2000.
	/// </summary>
	DateTime nolotusaika = new DateTime (2000, 1, 1);
	/// <summary>
	/// Set to true between a pause and the resume check, which freezes regeneration in LateUpdate.
	/// </summary>
	bool timestop = false;
	string Aikasiilo;
	Text t1;
	Text t2;
	Text t3;
	Text t4;
	Text t5;
	Text t6;
	/// <summary>
	/// Points credited by a catch-up check. LateUpdate uses them to move aloitusaika forward and
	/// then resets this to zero.
	/// </summary>
	public int GainedStamina;
	/// <summary>
	/// Counts failed coin downloads. Retries stop after five.
	/// </summary>
	int laskuri;
	public TimeSpan aika;
	/// <summary>
	/// Start of the current five-minute regeneration window.
	/// </summary>
	DateTime aloitusaika;

	void Awake ()
	{
		// Only the first launch fetches an activation time. Later launches read back the stored
		// string.
		if (!PlayerPrefs.HasKey ("GameStarted") || PlayerPrefs.GetInt ("GameStarted") != 1) {
			StartCoroutine (KatsoAloitusaika ());
		} else {
			aktivointiaika = DateTime.Parse (PlayerPrefs.GetString ("AktivointiAika"));
		}
		// Defaults to 1 so that OnApplicationPause may show ads.
		if (!PlayerPrefs.HasKey ("ShowMe")) {
			PlayerPrefs.SetInt ("ShowMe", 1); 
			PlayerPrefs.Save ();
		}

		// Starts the coin download, which needs a GetPlayerScores component on this object.
		CheckKoliket ();
		// A missing LopetusAika means a first run: stamina is set to full and both timestamps are
		// set to now.
		if (!PlayerPrefs.HasKey ("LopetusAika")) {
			PlayerPrefs.SetString ("LopetusAika", DateTime.Now.ToString ());
			PlayerPrefs.Save ();
			PlayerPrefs.SetString ("AloitusAika", DateTime.Now.ToString ());
			PlayerPrefs.Save ();
			aloitusaika = DateTime.Now;
			stamina = 50;
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			if (GameObject.Find ("HText")) {
				// The main menu shows stamina as "n/50", while other scenes show only the number.
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
				} else {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
				}
			}
		} else {
			print (stamina);
			// The catch-up coroutine reloads the stored stamina before crediting time spent away.
			StartCoroutine (CHECKTIMEAFTERSTART ());
		}
	}
	
	IEnumerator KatsoAloitusaika ()
	{
		String jeesus = "http://game-server.example/gettime.php";
		WWW hs_post = new WWW (jeesus);
		yield return hs_post;    
		// A reply with a colon is parsed as a time and shifted by the local UTC offset so it
		// compares with DateTime.Now values.
		if (hs_post.text.Contains (":")) {
			PlayerPrefs.SetInt ("GameStarted", 1);
			PlayerPrefs.Save ();
			aktivointiaika = DateTime.Parse (hs_post.text);
			aktivointiaika = aktivointiaika + TimeZone.CurrentTimeZone.GetUtcOffset (aktivointiaika);
			PlayerPrefs.SetString ("AktivointiAika", aktivointiaika.ToString ());
			print (aktivointiaika);
		} else {
			// Without a usable reply, the device clock becomes the activation time.
			PlayerPrefs.SetInt ("GameStarted", 1);
			PlayerPrefs.Save ();
			aktivointiaika = DateTime.Now;
			PlayerPrefs.SetString ("AktivointiAika", aktivointiaika.ToString ());
			print (aktivointiaika);
		}
	}

	void OnApplicationQuit ()
	{ 
		// Saves the quit time as the baseline for the next catch-up, along with the open window
		// start.
		PlayerPrefs.SetInt ("Stamina", stamina);
		PlayerPrefs.SetString ("LopetusAika", DateTime.Now.ToString ());
		PlayerPrefs.SetString ("AloitusAika", aloitusaika.ToString ());
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Records when stamina was spent, using server time when the reply contains a colon.
	/// </summary>
	IEnumerator TalletaHitinOttoAika ()
	{
		String jeesus = "http://game-server.example/gettime.php";
		WWW hs_post = new WWW (jeesus);
		yield return hs_post;    
		if (hs_post.text.Contains (":")) {
			Aikasiilo = DateTime.Parse (hs_post.text).ToString ();
		} else {
			Aikasiilo = DateTime.Now.ToString ();
		}
	}



	 IEnumerator CHECKTIMEAFTERPAUSE ()
	{
		yield return new WaitForEndOfFrame ();
		// Skips resumes that had no pause recorded first.
		if (nolotusaika.Year != 2000) {
			// Reloads the value saved at pause and lifts the regeneration freeze.
			stamina = PlayerPrefs.GetInt ("Stamina");
			timestop = false;
			String jeesus = "http://game-server.example/gettime.php";
			WWW hs_post = new WWW (jeesus);
			yield return hs_post; 
			TimeSpan timeri;
			if (hs_post.text.Contains (":")) {
				DateTime haettu = DateTime.Parse (hs_post.text);
				haettu += TimeZone.CurrentTimeZone.GetUtcOffset (haettu);
						
				print (haettu);
				timeri = haettu - nolotusaika;
			} else {
				timeri = DateTime.Now - nolotusaika;
			}
			// Counts whole minutes and drops seconds, with one point per five minutes. For
			// example, 1 day, 2 h and 13 min gives (1440 + 120 + 13) / 5 = 314.
			GainedStamina = (timeri.Days * 24 * 60 + timeri.Hours * 60 + timeri.Minutes) / 5;
			// Credit applies only below 50, and the result is clamped to 50. A negative gap
			// subtracts one point instead.
			if (stamina < 50) {
				if (GainedStamina >= 0) {
					stamina = stamina + GainedStamina;
				} else if (GainedStamina < 0) {
					stamina = stamina - 1;
				}
				
				PlayerPrefs.SetInt ("Stamina", stamina);
				PlayerPrefs.Save ();
				if (stamina >= 50) {
					stamina = 50;
					PlayerPrefs.SetInt ("Stamina", stamina);
					PlayerPrefs.Save ();
				}
			}
			// A "Scripts 1" object means the PointsScript labels exist. The gain animation plays
			// only if something was gained, the player is not rolling back after death, and the
			// game is not paused.
			if (GameObject.Find ("Scripts 1")) {
				PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
				PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
				if (!GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().deathrollingback && !PointsScript.instance.Paused && GainedStamina > 0) {
					GameObject.Find ("Canvas").GetComponent<Animator> ().SetTrigger ("KikkelsGain");
				}
			} else if (GameObject.Find ("HText")) {
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
				} else {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
				}
			}
			
		}
	}

	IEnumerator CHECKTIMEAFTERSTART ()
	{
		// Restores the window start and stamina before the request is sent.
		aloitusaika = DateTime.Parse (PlayerPrefs.GetString ("AloitusAika"));
		stamina = PlayerPrefs.GetInt ("Stamina");
		
		String jeesus = "http://game-server.example/gettime.php";
		WWW hs_post = new WWW (jeesus);
		yield return hs_post; 
		TimeSpan timeri;
		if (hs_post.text.Contains (":")) {
			DateTime haettu = DateTime.Parse (hs_post.text);
			haettu += TimeZone.CurrentTimeZone.GetUtcOffset (haettu);
			print (haettu);
			timeri = haettu - DateTime.Parse (PlayerPrefs.GetString ("LopetusAika"));
		} else {
			timeri = DateTime.Now - DateTime.Parse (PlayerPrefs.GetString ("LopetusAika"));
		}
		// Uses the same formula as the pause check. For example, 23 minutes away gives 23 / 5 = 4
		// points.
		if (stamina < 50) {
			GainedStamina = (timeri.Days * 24 * 60 + timeri.Hours * 60 + timeri.Minutes) / 5;
			
			if (GainedStamina >= 0) {
				stamina = stamina + GainedStamina;
			} else if (GainedStamina < 0) {
				stamina = stamina - 1;
			}
			if (stamina >= 50) {
				stamina = 50;
			}
		}
		
		PlayerPrefs.SetInt ("Stamina", stamina);
		PlayerPrefs.Save ();
		
		if (GameObject.Find ("Scripts 1")) {
			PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
			PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
			// Unlike the pause check, this plays the gain animation with no conditions.
			GameObject.Find ("Canvas").GetComponent<Animator> ().SetTrigger ("KikkelsGain");
		} else if (GameObject.Find ("HText")) {
			if (SceneManager.GetActiveScene ().name == "MainMenu") {
				GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
			} else {
				GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
			}
		}
		PlayerPrefs.SetInt ("Stamina", stamina);
		PlayerPrefs.Save ();
	}



	void OnApplicationPause (bool pausetus)
	{
		// Shows an ad on both pause and resume when ShowMe and Ads are 1 and LevelSwitchAd is not
		// 1. An "Ads" object must exist.
		if (PlayerPrefs.GetInt ("ShowMe") == 1 && PlayerPrefs.GetInt ("Ads") == 1 && PlayerPrefs.GetInt ("LevelSwitchAd") != 1) {
			GameObject.Find ("Ads").GetComponent<Ads> ().Show ();
		}
		if (pausetus == true) {
			// On pause, marks the time, freezes regeneration, and saves the same data as on quit.
			nolotusaika = DateTime.Now;
			timestop = true;
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.SetString ("LopetusAika", DateTime.Now.ToString ());
			PlayerPrefs.SetString ("AloitusAika", aloitusaika.ToString ());
			PlayerPrefs.Save ();
		} else {
			StartCoroutine (CHECKTIMEAFTERPAUSE ());
		}
	}

	public void CheckKoliket ()
	{
		
		StartCoroutine (lataapowerinfo ());
	}

	IEnumerator lataapowerinfo ()
	{
		WWWForm form = new WWWForm ();
		// Posts the player ID taken from GetPlayerScores.
		string id = GetComponent<GetPlayerScores> ().playerID.ToString ();
		form.AddField ("playerID", id);
		var download = new WWW (powerurl, form);
		yield return download;
		if (String.IsNullOrEmpty (download.error)) {
			// The reply is split on colons, slot 0 keeps only its digits, and slot 1 becomes the
			// coin count. For example, "ab12:40:0" gives slot 0 "12" and koliket 40.
			PowerArray = download.text.Split (new char[] { ':' });
			PowerArray [0] = System.Text.RegularExpressions.Regex.Replace (PowerArray [0], "[^0-9]+", string.Empty);
			koliket = int.Parse (PowerArray [1]);
			if (SceneManager.GetActiveScene ().name == "MainMenu") {
				GameObject.Find ("CText").GetComponent<Text> ().text = koliket.ToString ();
			}
		} else if (!String.IsNullOrEmpty (download.error) && laskuri < 5) {
			laskuri++;
			yield return new WaitForSeconds (0.25f);
			CheckKoliket ();
		} else if (laskuri == 5) {
			if (GameObject.Find ("NoInternetPopUp")) {
				GameObject.Find ("NoInternetPopUp").GetComponent<Animator> ().SetTrigger ("getu");
			}
			PowerArray [0] = GetComponent<ScoreStore> ().MyInfo [0];
			PowerArray [1] = "0";
			PowerArray [2] = "0";
			PowerArray [3] = "0";
			PowerArray [4] = "0";
			PowerArray [5] = "0";
			PowerArray [6] = "0";
			PowerArray [7] = "0";
			// When slot 0 is "0" or empty, it ends up holding the digits of the player ID.
			if (PowerArray [0] == "0" || PowerArray [0] == string.Empty) {
				if (GetComponent<ScoreStore> ().MyInfo.Length > 0) {
					PowerArray [0] = GetComponent<ScoreStore> ().MyInfo [0];
				}
				PowerArray [0] = System.Text.RegularExpressions.Regex.Replace (id, "[^0-9]+", string.Empty);
			}
			koliket = 0;
		}
	}

	/// <summary>
	/// Writes stamina and coins to the PointsScript labels, so PointsScript.instance must be set.
	/// </summary>
	public void StaminaPaiva ()
	{
		PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
		PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
		PointsScript.instance.coins.GetComponent<Text> ().text = koliket.ToString ();
		PointsScript.instance.menucoins.GetComponent<Text> ().text = koliket.ToString ();
	}

	public void MinusStamina (int luku)
	{
		// Only a cost of 5 is handled. With less than 5 left, stamina stays the same but is still
		// saved.
		if (luku == 5) {
			if(stamina >= 5){stamina = stamina - 5;}
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			
			PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
			PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
			
			// Landing on 45–49 means regeneration was not running before, so a new window starts
			// now. For example, 50 drops to 45 and starts the timer, while 30 drops to 25 and
			// keeps the current window.
			if (stamina >= 45 && stamina < 50) {
				StartTaimeri ();
			}
			StartCoroutine (TalletaHitinOttoAika ());
		}
	}

	public void PlusStamina ()
	{
		if (stamina < maxStamina && stamina < 50) {
			stamina ++;
			PlayerPrefs.SetInt ("Stamina", stamina); 
			PlayerPrefs.Save ();
			if (GameObject.Find ("Scripts 1")) {
				PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
				PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
				if (!GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().deathrollingback && !PointsScript.instance.Paused && GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().letsrock) {
					GameObject.Find ("Canvas").GetComponent<Animator> ().SetTrigger ("KikkelsGain");
				}
			} else if (GameObject.Find ("HText")) {
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
				} else {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
				}
			}
			
			// Restarting the window makes the next point arrive five minutes after this one.
			StartTaimeri ();
		}
	}

	public void PlusPaljonStaminaa (int numero)
	{
		// The 50 and 100 amounts are added without the cap, so stamina can go above 50.
		if (numero == 50) {
			stamina = stamina + 50;
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			
			if (GameObject.Find ("Scripts 1")) {
				PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
				PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
				if (!GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().deathrollingback && !PointsScript.instance.Paused && GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().letsrock) {
					GameObject.Find ("Canvas").GetComponent<Animator> ().SetTrigger ("KikkelsGain");
				}
			} else if (GameObject.Find ("HText")) {
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
				} else {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
				}
			}
			 
			 
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			StartTaimeri ();
		} else if (numero == 100) {
			stamina = stamina + 100;
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			if (GameObject.Find ("Scripts 1")) {
				PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
				PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
				if (!GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().deathrollingback && !PointsScript.instance.Paused && GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().letsrock) {
					GameObject.Find ("Canvas").GetComponent<Animator> ().SetTrigger ("KikkelsGain");
				}
			} else if (GameObject.Find ("HText")) {
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
				} else {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
				}
			}
			 
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			StartTaimeri ();
		} else {
			// Other amounts are added only at 50 or below and are clamped. For example, 47 + 10
			// gives 50.
			if (stamina <= 50) {
				stamina = stamina + numero;
				if (stamina >= 50) {
					stamina = 50;
				}
			}
			
			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			
			if (GameObject.Find ("Scripts 1")) {
				PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
				PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
				if (!GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().deathrollingback && !PointsScript.instance.Paused && GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().letsrock) {
					GameObject.Find ("Canvas").GetComponent<Animator> ().SetTrigger ("KikkelsGain");
				}
			} else if (GameObject.Find ("HText")) {
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString () + "/50";
				} else {
					GameObject.Find ("HText").GetComponent<Text> ().text = stamina.ToString ();
				}
			}
			 

			PlayerPrefs.SetInt ("Stamina", stamina);
			PlayerPrefs.Save ();
			StartTaimeri ();
			// While the store popup is open, a single SuccessPopUp is created under ForShop in the
			// main menu or under Canvas elsewhere. It gets its image from StaminaButBut and its
			// title from Purchaser.powerinimi.
			if (GameObject.Find ("StorePopUp")) {
				if (SceneManager.GetActiveScene ().name == "MainMenu") {
					if (!GameObject.Find ("SuccessPopUp")) {
						GameObject temp = Instantiate (Resources.Load ("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find ("ForShop").transform);
						temp.GetComponent<ReviewScript> ().powerupimage.sprite = GameObject.Find ("StaminaButBut").GetComponent<Image> ().sprite;
						temp.transform.FindChild ("PowerUpNimike").gameObject.GetComponent<Text> ().text = GameObject.Find ("Ads").GetComponent<Purchaser> ().powerinimi;
						temp.name = "SuccessPopUp";
						temp.GetComponent<Animator> ().SetTrigger ("getu");
					}
		
				} else {
					if (!GameObject.Find ("SuccessPopUp")) {
						GameObject temp2 = Instantiate (Resources.Load ("Prefabs/SuccessPopUp", typeof(GameObject)) as GameObject, GameObject.Find ("Canvas").transform);
						temp2.GetComponent<ReviewScript> ().powerupimage.sprite = GameObject.Find ("StaminaButBut").GetComponent<Image> ().sprite;
						temp2.transform.FindChild ("PowerUpNimike").gameObject.GetComponent<Text> ().text = GameObject.Find ("Ads").GetComponent<Purchaser> ().powerinimi;
						temp2.name = "SuccessPopUp";
						temp2.GetComponent<Animator> ().SetTrigger ("getu");
			
					}
				}
			}
		}
	}

	public void BeatBonus ()
	{
		// Gives 3 points, or 5 in scenes whose name contains "Boss", clamped to 50. For example,
		// 48 + 5 gives 50.
		int maara = 3;
		if (SceneManager.GetActiveScene ().name.Contains ("Boss")) {
			maara = 5;
		}
		if (stamina < 50) {
			stamina = stamina + maara;
			if (stamina >= 50) {
				stamina = 50;
				PlayerPrefs.SetInt ("Stamina", stamina);
				PlayerPrefs.Save ();
			}
		}
		
		PlayerPrefs.SetInt ("Stamina", stamina);
		PlayerPrefs.Save ();
		PointsScript.instance.stamina.GetComponent<Text> ().text = stamina.ToString ();
		PointsScript.instance.menustamina.GetComponent<Text> ().text = stamina.ToString ();
	}

	void LateUpdate ()
	{
		if (stamina < 50) {
			if (timestop == false) {
				// Moves the window start forward five minutes per credited point. For example, 3
				// points moves it 15 minutes.
				if (GainedStamina > 0) {
					aloitusaika = aloitusaika.AddMinutes (5 * GainedStamina);
					GainedStamina = 0;
				}
				aika = DateTime.Now - aloitusaika;
				// A window start in the future, such as after a clock change, restarts the window.
				if (aika.TotalMinutes < 0) {
					StartTaimeri ();
				}
				// After five minutes, one point is added, and PlusStamina restarts the window.
				if (aika.TotalMinutes >= 5) {
					aika.TotalMinutes.ToString ("0.##");
					PlusStamina (); //lisaa staminaa
				}
			}
		} else if (GainedStamina > 0) {
			GainedStamina = 0;
		}
		// Clamps negative stamina to 0 and saves it.
		if (stamina < 0) {
			stamina = 0;
			PlayerPrefs.SetInt ("Stamina", 0);
			PlayerPrefs.Save ();
		}
	}

	void StartTaimeri ()
	{
		aloitusaika = DateTime.Now;
	}
}
