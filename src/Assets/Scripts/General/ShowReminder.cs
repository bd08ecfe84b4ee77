/*
 * Shows stamina state in UI text and, outside the main menu, adds a power-up icon under "Coins".
 * Start picks which object holds the FreeToPlay data: the MenuManager's ProfilePicStorage, or
 * "PicStorage" when this object is named StaminaTimer. LateUpdate writes the stamina count into
 * "HText" once, then every frame writes either taystekst or a minutes:seconds countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class ShowReminder : MonoBehaviour {
	public string taystekst;
	public GameObject taimerih;
    /// <summary>
    /// Set after the first write to "HText", so that label is filled only once.
    /// </summary>
    public bool kerran;

	// Use this for initialization
	void Start () {

        // The icon is added only when a "Coins" object exists and the stored power-up number is
        // non-zero.
        if (GameObject.Find("Coins") && PlayerPrefs.GetInt("powerupnumber") != 0)
        {

            if (SceneManager.GetActiveScene().name != "MainMenu")
            {
                GameObject mekko = new GameObject("Ikoni");
                mekko.transform.parent = GameObject.Find("Coins").transform;
                mekko.AddComponent<Image>();
                mekko.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 1);
                mekko.GetComponent<RectTransform>().localPosition = new Vector3(3, -150, 662);
                mekko.GetComponent<Image>().preserveAspect = true;
                // Copies the sprite from the ScoreBoard's powermerkki, so that object must exist
                // with an Image.
                mekko.GetComponent<Image>().sprite = GameObject.Find("ScoreBoard").GetComponent<ScoreBoardScript>().powermerkki.GetComponent<Image>().sprite;
                mekko.GetComponent<Image>().SetNativeSize();

            }
            
        }

        if (PlayerPrefs.GetInt("Language") == 1)
        {
            taystekst = "";
        }
        else
        { 
            taystekst = "";
        }

        // Both branches above assign taystekst, which is shown once stamina is full.
        if (this.gameObject.name != "StaminaTimer")
        {
		    taimerih = GameObject.Find("UI").GetComponent<MenuManager>().ProfilePicStorage;
        }
        else
        {
            taimerih = GameObject.Find("PicStorage");
            // The StaminaTimer's parent must carry a Text component, sized to fit between 35 and
            // 55.
            this.transform.parent.gameObject.GetComponent<Text>().resizeTextForBestFit = true;
            this.transform.parent.gameObject.GetComponent<Text>().resizeTextMinSize = 35;
            this.transform.parent.gameObject.GetComponent<Text>().resizeTextMaxSize = 55;
        }
	}
	
	// Framejen jälkeen
	void LateUpdate () {

		if(taimerih.GetComponent<FreeToPlay>())
		{
            if (!kerran)
            {
                // The main menu shows the count against the cap of 50, for example "12/50"; other
                // scenes show only "12".
                if (SceneManager.GetActiveScene().name == "MainMenu") { GameObject.Find("HText").GetComponent<Text>().text = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().stamina.ToString() + "/50"; }           
                else { GameObject.Find("HText").GetComponent<Text>().text = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<FreeToPlay>().stamina.ToString();}
                kerran = true;
            }

            if (this.gameObject.name == "StaminaTimer")
            {
                // Stamina of 50 or more counts as full.
                if (taimerih.GetComponent<FreeToPlay>().stamina >= 50)
                {
                    GetComponent<Text>().text = taystekst;
                }
                else
                {
                    System.DateTime aikah = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 5, 0, 0);

                    // The countdown is 4 minus aika's minutes and 59 minus its seconds, padded to
                    // two digits. For example, 1 minute 20 seconds gives "3:39".
                    string lisaaika = (4 - PointsScript.instance.store.GetComponent<FreeToPlay>().aika.Minutes).ToString() + ":" + (59 - PointsScript.instance.store.GetComponent<FreeToPlay>().aika.Seconds).ToString("00");


                    GetComponent<Text>().text = lisaaika;
                }

            }
            else
            {
                if (taimerih.GetComponent<FreeToPlay>().stamina >= 50)
                {
                    GetComponent<Text>().text = taystekst;
                }
                else
                {
                    System.DateTime aikah = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, 5, 0, 0);

                    string lisaaika = (4 - taimerih.GetComponent<FreeToPlay>().aika.Minutes).ToString() + ":" + (59 - taimerih.GetComponent<FreeToPlay>().aika.Seconds).ToString("00");


                    GetComponent<Text>().text = lisaaika;
                }

            }
		}
	
	}
}
