/*
 * Counts down the time left on one of five pack offers and shows it as an hours:minutes:seconds
 * string. Each instance picks its duration from its GameObject name in Awake and measures
 * remaining time from a start time read once from the FreeToPlay component on the object tagged
 * PicStorage. On expiry it sets the matching PlayerPrefs pack flag to 1, disables related buttons
 * and deactivates the timer object found by that name, which stops further LateUpdate calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;


public class ProductTimer : MonoBehaviour {

	/// <summary>
	/// Text whose color changes once six or fewer hours remain; it is separate from the Text on
	/// this object that shows the countdown.
	/// </summary>
	public Text muutapunaseks;
	public DateTime aloitusaika;
	/// <summary>
	/// Offer length; this 24-hour default stays in effect for any object name not matched in Awake.
	/// </summary>
	TimeSpan erotus2 = new TimeSpan(24, 00, 0);

	void Awake()
	{	
		// Creates LetStay as 0 on first run so the GetInt checks below read a stored value.
		if(!PlayerPrefs.HasKey("LetStay"))
		{
			PlayerPrefs.SetInt("LetStay", 0);
			PlayerPrefs.Save();
		}

		// DateTime is a struct, so this copies the start time once; later changes to the source
		// field are not seen by this timer.
		aloitusaika = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().aktivointiaika;

		if(this.name == "Pack1Timer")
		{
			erotus2 = new TimeSpan(01, 00, 0);
		}

		else if(this.name == "Pack2Timer")
		{
			erotus2 = new TimeSpan(24, 00, 0);
		}

		else if(this.name == "Pack3Timer")
		{
			erotus2 = new TimeSpan(72, 00, 0);
		}

		else if(this.name == "Pack4Timer")
		{
			erotus2 = new TimeSpan(168, 00, 0);
		}

		else if(this.name == "Pack5Timer")
		{
			erotus2 = new TimeSpan(360, 00, 0);
		}


		// Remaining time is duration minus elapsed: Pack2Timer started 20 hours ago gives 24h -
		// 20h = 4h, and a negative result means the offer has run out.
		TimeSpan erotus = DateTime.Now - aloitusaika;

		TimeSpan erotus4 = (erotus2 - erotus);

		
			// Handles offers that ran out while the scene was not loaded; unlike LateUpdate, the
			// pack flag is written here only when LetStay is not 1.
			if(erotus4.TotalSeconds <= 0)
			{
				if(this.name == "Pack1Timer")
				{
					if(GameObject.Find("tuttivalo"))
					{
						Destroy(GameObject.Find("tuttivalo"));
					}
					if(PlayerPrefs.GetInt("LetStay") != 1)
					{
						PlayerPrefs.SetInt("FirstPackBoolean", 1);
					}
					GameObject.Find("Pack1Timer").SetActive(false);
				}

				else if(this.name == "Pack2Timer")
				{
					if(PlayerPrefs.GetInt("LetStay") != 1)
					{
						PlayerPrefs.SetInt("SecondPackBoolean", 1);
					}
					GameObject.Find("Pack2Timer").SetActive(false);
				}

				else if(this.name == "Pack3Timer")
				{
					if(PlayerPrefs.GetInt("LetStay") != 1)
					{
						PlayerPrefs.SetInt("ThirdPackBoolean", 1);
					}
					GameObject.Find("Pack3Timer").SetActive(false);	
				}

				else if(this.name == "Pack4Timer")
				{
					if(PlayerPrefs.GetInt("LetStay") != 1)
					{
						PlayerPrefs.SetInt("FourthPackBoolean", 1);
					}
					GameObject.Find("Pack4Timer").SetActive(false);
				}

				else if(this.name == "Pack5Timer")
				{
					if(PlayerPrefs.GetInt("LetStay") != 1)
					{
						PlayerPrefs.SetInt("FifthPackBoolean", 1);
					}
					GameObject.Find("Pack5Timer").SetActive(false);
				}
			}
	
	}

	void LateUpdate ()
	{

		TimeSpan erotus = DateTime.Now - aloitusaika;

		TimeSpan erotus4 = (erotus2 - erotus);

		// Only non-negative components are formatted; an expired span shows as 00:00:00.
		if(erotus4.Minutes >= 0 && erotus4.Seconds >= 0 && erotus4.Hours >= 0)
		{

			// TimeSpan.Hours leaves out whole days, so TotalHours is printed to keep days in the
			// hour field: 158 hours left shows 158:00:00, not 14:00:00.
			if(erotus4.Hours >= 24)
			{
				GetComponent<Text>().text =  ((int)erotus4.TotalHours).ToString("00") + ":" + erotus4.Minutes.ToString("00") + ":" + erotus4.Seconds.ToString("00");
			}
			else if(erotus4.Hours >= 01)
			{
				GetComponent<Text>().text =  ((int)erotus4.TotalHours).ToString("00") + ":" + erotus4.Minutes.ToString("00") + ":" + erotus4.Seconds.ToString("00");
			}
			else
			{
				GetComponent<Text>().text =  erotus4.Hours.ToString("00") + ":" + erotus4.Minutes.ToString("00") + ":" + erotus4.Seconds.ToString("00");
			}
		}


		else
		{
			GetComponent<Text>().text = "00:00:00";
		}


		// Also true once the span is negative, so the color stays changed after expiry.
		if(erotus4.TotalHours <= 06)
		{
			muutapunaseks.color = new Color32(255, 0, 86, 255);
		}



			// Expiry reached while running: this pack's buttons are made non-interactable if
			// present, the flag is set whatever LetStay holds, and deactivating the timer ends
			// these per-frame checks.
			if(erotus4.TotalSeconds <= 0)
			{

				if(this.name == "Pack1Timer")
				{
					if(GameObject.Find("F1"))
					{	
						GameObject.Find("F1").GetComponent<Button>().interactable = false;
						GameObject.Find("F1lisanappi").GetComponent<Button>().interactable = false;
					}
					if(GameObject.Find("tuttivalo"))
					{
						Destroy(GameObject.Find("tuttivalo"));
					}
					PlayerPrefs.SetInt("FirstPackBoolean", 1);
					GameObject.Find("Pack1Timer").SetActive(false);
				}

				else if(this.name == "Pack2Timer")
				{
					if(GameObject.Find("F2"))
					{	
						GameObject.Find("F2").GetComponent<Button>().interactable = false;
						GameObject.Find("F2lisanappi").GetComponent<Button>().interactable = false;
					}
					PlayerPrefs.SetInt("SecondPackBoolean", 1);
					GameObject.Find("Pack2Timer").SetActive(false);
				}

				else if(this.name == "Pack3Timer")
				{
					if(GameObject.Find("F12"))
					{	
						GameObject.Find("F12").GetComponent<Button>().interactable = false;
						GameObject.Find("F12lisanappi").GetComponent<Button>().interactable = false;
					}
					PlayerPrefs.SetInt("ThirdPackBoolean", 1);
					GameObject.Find("Pack3Timer").SetActive(false);	
				}

				else if(this.name == "Pack4Timer")
				{
					if(GameObject.Find("F13"))
					{	
						GameObject.Find("F13").GetComponent<Button>().interactable = false;
						GameObject.Find("F13lisanappi").GetComponent<Button>().interactable = false;
					}
					PlayerPrefs.SetInt("FourthPackBoolean", 1);
					GameObject.Find("Pack4Timer").SetActive(false);
				}

				else if(this.name == "Pack5Timer")
				{
					if(GameObject.Find("F3"))
					{	
						GameObject.Find("F3").GetComponent<Button>().interactable = false;
						GameObject.Find("F3lisanappi").GetComponent<Button>().interactable = false;
					}
					PlayerPrefs.SetInt("FifthPackBoolean", 1);
					GameObject.Find("Pack5Timer").SetActive(false);
				}


			}


	
}

}
