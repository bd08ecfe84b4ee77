/*
 * Drives the end-of-level score board. On Start it asks a web endpoint for the level's top three
 * and fills the pause panel and the player's row from a persistent object tagged "PicStorage".
 * When logged in through Login.FB, it also clones one row per friend who has a score for this
 * level. The per-level score sits in column buildIndex - 11 of MyInfo and of each FriendList
 * entry, while the server level name uses buildIndex - 13, so build index 14 reads column 3 and
 * sends "L1". positiotaulukko holds the friend rows in rank order; both BuildUpTheScoreBoard
 * methods sort it ascending by parsed score text, so the smallest number is rank 1, and restack
 * rows 170 units apart. A separate coroutine pair guards opening the store popup with a timed
 * request and a 4 second timeout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;

public class ScoreBoardScript : MonoBehaviour {

    public GameObject FBIndicator;
    public Image ProfilePicture;

    public GameObject sharebutton;
    public GameObject shopbutton;
    GameObject buu;

    /// <summary>
    /// Friend-board rows in displayed order, index 0 being rank 1; the player's row
    /// (FriendShowSpace) is added first and may be removed and re-added later.
    /// </summary>
    public List<GameObject> positiotaulukko = new List<GameObject>();

    /// <summary>
    /// Its height is set to 170 per row in positiotaulukko, matching the row spacing used when
    /// stacking.
    /// </summary>
    public GameObject nayttoreika;
    public GameObject FriendShowSpace;

    public GameObject ScoreStorageSystem;
    ScoreStore ScoreStore1;

    public Image PauseProfileImage;
    public Text PauseProfileName;

    public GameObject powermerkki;

    /// <summary>
    /// Unit suffix appended to the score in the pause name; set from the Language preference in
    /// Start and left empty for languages other than 1, 2 and 3.
    /// </summary>
    public string metrit;

    /// <summary>
    /// True only while a store request is pending; whichever of ostapois (response) or
    /// palautuslaskuri (timeout) clears it first decides the outcome, and the other then does
    /// nothing.
    /// </summary>
    bool avautuu;

    private string topURL = "http://scores.example/gettopthree2.php";

    /// <summary>
    /// Keeps the sprite the pause image had before it is replaced with the stored profile picture;
    /// friend rows created in Aloita reuse it.
    /// </summary>
    public Sprite storestore;

    /// <summary>
    /// The player's own row; BuildUpTheScoreBoard checks whether it is active to decide between
    /// re-adding it and updating its score.
    /// </summary>
    public GameObject myScoreKohta;

    public string[] toparray;

    /// <summary>
    /// Power-up marker sprites, indexed by the "powerupnumber" preference minus one (value 1 uses
    /// index 0, value 6 uses index 5).
    /// </summary>
    public Sprite[] jeejee = new Sprite[6];

    public GameObject firstTop;
    public GameObject secondTop;
    public GameObject thirdTop;

    public List<string> IDT;

    public void SetShopInactive() {
        shopbutton.SetActive(false);
    }

    /// <summary>
    /// Both buttons stay non-interactable until ostapois or palautuslaskuri re-enables them, which
    /// stops repeated taps from starting overlapping requests.
    /// </summary>
    public void AvaaShoppi() {
        if (GameObject.Find("ShopButton")) {
            GameObject.Find("ShopButton").GetComponent<Button>().interactable = false;
        }
        if (GameObject.Find("BuyButton")) {
            GameObject.Find("BuyButton").GetComponent<Button>().interactable = false;
        }
        print("avataan");
        StartCoroutine(ostapois());
    }
    /// <summary>
    /// Timeout half of the store check: after 4 s, if no response has cleared avautuu, it claims
    /// the flag so a late response cannot open the store, shows the no-internet popup once, and
    /// re-enables the buttons 1 s later.
    /// </summary>
    IEnumerator palautuslaskuri() {
        yield return new WaitForSeconds (4);
        if (avautuu) {
            avautuu = false;
            if (!GameObject.Find("NoInternetPopUp")) {
                GameObject pani = Instantiate(Resources.Load("Prefabs/NoInternetPopUp", typeof(GameObject))) as GameObject;
                pani.transform.SetParent(GameObject.Find("Canvas").transform,false);
                pani.name = "NoInternetPopUp";
                pani.GetComponent<Animator>().SetTrigger("getu");
            }
                yield return new WaitForSeconds (1);
                if (GameObject.Find("ShopButton")) {
                    GameObject.Find("ShopButton").GetComponent<Button>().interactable = true;
                }
                if (GameObject.Find("BuyButton")) {
                    GameObject.Find("BuyButton").GetComponent<Button>().interactable = true;
                }
        }
    }
    /// <summary>
    /// Opens the store only if a time request answers with text containing ":" before the timeout
    /// fires. The timeout coroutine is started just before avautuu is set; because its first step
    /// is a 4 s wait, it cannot read the flag before it is true. On success the buttons are left
    /// disabled here.
    /// </summary>
    IEnumerator ostapois() {
        if (!GameObject.Find("StorePopUp")) {
            StartCoroutine(palautuslaskuri());
            avautuu = true;
            string jeesus = "http://scores.example/gettime.php";
            WWW hs_post = new WWW(jeesus);
            yield return (hs_post);
            if (hs_post.text.Contains(":")) {
                if (avautuu) {
                    avautuu = false;
                    GameObject tuoStore = Instantiate(Resources.Load("Prefabs/StorePopUp", typeof(GameObject))) as GameObject;
                    tuoStore.transform.SetParent(GameObject.Find("Canvas").transform,false);
                    tuoStore.name = "StorePopUp";
                    if (GameObject.Find("Aktivointikanava")) {
                        // Pushes the popup to z -9999 only when an "Aktivointikanava" object is
                        // present.
                        tuoStore.GetComponent<RectTransform>().localPosition = new Vector3(0,0,-9999);
                    }
                    tuoStore.GetComponent<Animator>().SetTrigger("getu");
                }
            } else {
                // No ":" in the reply counts as no connection: the flag is cleared, the buttons
                // come back and a single no-internet popup is shown.
                avautuu = false;
                if (GameObject.Find("ShopButton")) {
                    GameObject.Find("ShopButton").GetComponent<Button>().interactable = true;
                }
                if (GameObject.Find("BuyButton")) {
                    GameObject.Find("BuyButton").GetComponent<Button>().interactable = true;
                }
                if (!GameObject.Find("NoInternetPopUp")) {
                    GameObject pani = Instantiate(Resources.Load("Prefabs/NoInternetPopUp", typeof(GameObject))) as GameObject;
                    pani.transform.SetParent(GameObject.Find("Canvas").transform,false);
                    pani.name = "NoInternetPopUp";
                    pani.GetComponent<Animator>().SetTrigger("getu");
                }
            }
        } else {
            // The store is already open, so nothing is requested and only the buttons are
            // restored.
            if (GameObject.Find("BuyButton")) {
                GameObject.Find("BuyButton").GetComponent<Button>().interactable = true;
            }
            if (GameObject.Find("ShopButton")) {
                GameObject.Find("ShopButton").GetComponent<Button>().interactable = true;
            }
        }
    }
    public void SetShareActive() {
        sharebutton.SetActive(true);
        // GameObject.Find only returns active objects, so this lookup depends on "MainButtoni"
        // still being active when the method runs.
        if (SceneManager.GetActiveScene().name == "OldBoss") {
            GameObject.Find("MainButtoni").SetActive(false);
        }
    }
    void MyMethod () {
        PointsScript.instance.NextSceneGo();
    }

    void Start() {
        if (GameObject.Find("F1")) {
            GameObject.Find("F1").name = "F1ruutu";
        }
        if (GameObject.Find("hehku")) {
            Destroy(GameObject.Find("hehku"));
        }

        GameObject.Find("NextButton").GetComponent<RectTransform>().localPosition = new Vector3(641,-379,5);

        GameObject.Find("PowerUpButton").GetComponent<RectTransform>().localPosition = new Vector3(641,-379,5);
        
        GameObject Adsu = GameObject.Find("Ads");

        // A new rewarded ad is requested only when the Ads component holds none.
        if (Adsu.GetComponent<Ads>().rewardedAd == null) {
            Adsu.GetComponent<Ads>().RequestRewarded();
        }

        // Any nonzero value shows the marker, but only values 1 to 6 change its sprite; other
        // values keep whatever sprite it already had.
        if (PlayerPrefs.GetInt("powerupnumber") != 0) {
            powermerkki.SetActive(true);
        }

        if (PlayerPrefs.GetInt("powerupnumber") == 1) {
            powermerkki.GetComponent<Image>().sprite = jeejee[0];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 2) {
            powermerkki.GetComponent<Image>().sprite = jeejee[1];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 3) {
            powermerkki.GetComponent<Image>().sprite = jeejee[2];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 4) {
            powermerkki.GetComponent<Image>().sprite = jeejee[3];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 5) {
            powermerkki.GetComponent<Image>().sprite = jeejee[4];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 6) {
            powermerkki.GetComponent<Image>().sprite = jeejee[5];
        }


        // Starts the top-three download before the rows below are cleared; the request is awaited,
        // so the clearing finishes before PickTopThree fills the rows.
        Pikkaa();

        firstTop.GetComponent<FriendTaulu>().scorete.text = string.Empty;
        firstTop.GetComponent<FriendTaulu>().nimite.text = string.Empty;
        // Alpha 0 hides each top row's picture until makeTop or makeRetardedTop fills it.
        firstTop.GetComponent<FriendTaulu>().profiilikuva.color = new Color(1f,1f,1f,0f);

        secondTop.GetComponent<FriendTaulu>().scorete.text = string.Empty;
        secondTop.GetComponent<FriendTaulu>().nimite.text = string.Empty;
        secondTop.GetComponent<FriendTaulu>().profiilikuva.color = new Color(1f,1f,1f,0f);

        thirdTop.GetComponent<FriendTaulu>().scorete.text = string.Empty;
        thirdTop.GetComponent<FriendTaulu>().nimite.text = string.Empty;
        // Each top row's score text is now empty, and PickTopThree's share check relies on that to
        // skip a third row that has not been filled.
        thirdTop.GetComponent<FriendTaulu>().profiilikuva.color = new Color(1f,1f,1f,0f);

        // Language 1 uses "M", 2 and 3 use "米" with their own loading text, and 4 only sets a
        // loading text, so its metrit stays empty from the else branch.
        if (PlayerPrefs.GetInt("Language") == 1) {
            metrit = "M";
            firstTop.GetComponent<FriendTaulu>().nimite.text = "Loading high scores";
        } else if (PlayerPrefs.GetInt("Language") == 2 || PlayerPrefs.GetInt("Language") == 3) {
            metrit = "米";
            if  (PlayerPrefs.GetInt("Language") == 2) { 
                firstTop.GetComponent<FriendTaulu>().nimite.text = "正在加载高分";
            } else if (PlayerPrefs.GetInt("Language") == 3) { 
                firstTop.GetComponent<FriendTaulu>().nimite.text = "正在加載高分";
            }
        } else {
            metrit = string.Empty;
        }
        if (PlayerPrefs.GetInt("Language") == 4) {
                firstTop.GetComponent<FriendTaulu>().nimite.text = "ハイスコアのロード中";
        }

        // Both branches hide the share button and look up the storage object by tag; the logged-in
        // branch also expects "Bileet!" to exist, while the other branch checks for it first.
        if (Login.FB.IsLoggedIn) {
            sharebutton.SetActive(false);
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");
            StartCoroutine(Aloita());
            buu = GameObject.Find("Bileet!");
            buu.GetComponent<Image>().color = new Color (1,1,1,0);
        } else if (!Login.FB.IsLoggedIn) {
            sharebutton.SetActive(false);
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");
            StartCoroutine(AloitaKaksi());
            if (GameObject.Find("Bileet!")) {
                buu = GameObject.Find("Bileet!");
                buu.GetComponent<Image>().color = new Color (1,1,1,0);
            }
        }
        paivitavarit();
    }

    /// <summary>
    /// Repeats Start's marker logic so callers can refresh it after the preference changes; it
    /// never hides the marker when the value returns to 0.
    /// </summary>
    public void paivitavarit() {
        if (PlayerPrefs.GetInt("powerupnumber") != 0) {
            powermerkki.SetActive(true);
        }

        if (PlayerPrefs.GetInt("powerupnumber") == 1) {
            powermerkki.GetComponent<Image>().sprite = jeejee[0];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 2) {
            powermerkki.GetComponent<Image>().sprite = jeejee[1];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 3) {
            powermerkki.GetComponent<Image>().sprite = jeejee[2];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 4) {
            powermerkki.GetComponent<Image>().sprite = jeejee[3];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 5) {
            powermerkki.GetComponent<Image>().sprite = jeejee[4];
        } else if (PlayerPrefs.GetInt("powerupnumber") == 6) {
            powermerkki.GetComponent<Image>().sprite = jeejee[5];
        }
    }
    /// <summary>
    /// Sets up the board without a login: only the player's row is filled, showing the stored level
    /// score or "-" when it is not above 0. It waits one frame before reading the storage object.
    /// </summary>
    IEnumerator AloitaKaksi() {

        yield return new WaitForEndOfFrame();

        // A stored score above 0 adds a second line with the score and unit suffix to the pause
        // name; otherwise only the name is shown.
        if (float.Parse(ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0) {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi + "\n" + ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] + metrit;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
            PauseProfileName.lineSpacing = 1;
        } else {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
        }


        ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();

        FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
        ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
        positiotaulukko.Add(FriendShowSpace);
        FriendShowSpace.GetComponent<FriendTaulu>().positio.text = string.Empty;

        if (float.Parse(ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0) {
            FriendShowSpace.GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite,FBIndicator.GetComponent<Text>().text,ScoreStore1.MyInfo[SceneManager.GetActiveScene().buildIndex - 11] + "");
        } else {
            FriendShowSpace.GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite,FBIndicator.GetComponent<Text>().text,"-");
        }
        myScoreKohta = positiotaulukko[0];
        // Keeps the row's current y and moves only its x to 80.
        myScoreKohta.GetComponent<RectTransform>().anchoredPosition = new Vector3(80,myScoreKohta.GetComponent<RectTransform>().anchoredPosition.y);
    }

    /// <summary>
    /// Logged-in setup: loads a profile picture if no player data exists yet, waits for that data,
    /// then adds the player's row and one cloned row per friend with a positive score for this
    /// level, and ends by ranking them in BuildUpTheScoreBoardFirstTime.
    /// </summary>
    IEnumerator Aloita() {
        if (ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo.Length == 0) {
            ScoreStorageSystem.AddComponent<Image>();
            string stringToDownload = "";

            WWW url = null;
            url = new WWW(stringToDownload);
            yield return url;
            // Uses the whole downloaded texture with pivot (0,0), the bottom-left corner.
            Sprite sprite = Sprite.Create(url.texture, new Rect(0, 0, url.texture.width, url.texture.height), new Vector2(0, 0));

            ProfilePicture.sprite = sprite;
            ScoreStorageSystem.GetComponent<Image>().sprite = sprite;
        }

        int laskuri = 0;

        // Polls every 0.1 s up to 50 times (about 5 s). On the 50th tick it builds a numeric id
        // from the device identifier by dropping every non-digit (for example "a1b2c3" becomes
        // "123"). It keeps at most 18 digits, which always fit in a long, and creates the player's
        // data with MakeOnFly before logging out.
        while (ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo.Length == 0 && laskuri < 50) {
            yield return new WaitForSeconds(0.1f);
            laskuri += 1;
            if (laskuri == 50) {
                string deviceID = Regex.Replace(SystemInfo.deviceUniqueIdentifier, "[^0-9]+", string.Empty);
                if (deviceID.Length > 18) {
                    deviceID = deviceID.Substring(0,18);
                }
                // TryParse leaves numb at 0 when no digits remain.
                long.TryParse(deviceID, out long numb);
                ScoreStorageSystem.GetComponent<ScoreStore>().MakeOnFly(ScoreStorageSystem.GetComponent<DontDestroy>().nimi,numb);
                Login.FB.LogOut();
            }
        }

        // Friend data is refreshed only when the list already holds entries.
        if (ScoreStorageSystem.GetComponent<ScoreStore>().FriendList.Count > 0) {
            ScoreStorageSystem.GetComponent<ScoreStore>().UpdateFriends();
        }

        if (float.Parse(ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0) {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi + "\n" + ScoreStorageSystem.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] + metrit;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
            PauseProfileName.lineSpacing = 1;
        } else {
            storestore = PauseProfileImage.sprite;
            PauseProfileName.text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            PauseProfileImage.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
        }


        ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();

        FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
        ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;
        positiotaulukko.Add(FriendShowSpace);

        // Each qualifying clone starts at the last row's local position, so every row shares
        // FriendShowSpace's spot until the ranking pass stacks them. Names follow the list size:
        // with only the player's row present, the first clone becomes "F2".
        if (ScoreStorageSystem.GetComponent<ScoreStore>().FriendStrings.Length > 0) {
            for (int i = 0; i < ScoreStorageSystem.GetComponent<ScoreStore>().FriendList.Count; i += 1) {
                if (float.Parse(ScoreStore1.FriendList[i][SceneManager.GetActiveScene().buildIndex - 11]) > 0) {
                    GameObject Taulu = Instantiate(FriendShowSpace,FriendShowSpace.transform.parent,true);
                    Taulu.GetComponent<FriendTaulu>().makeFriend(ScoreStore1.FriendList[i][0],ScoreStore1.FriendList[i][1],ScoreStore1.FriendList[i][SceneManager.GetActiveScene().buildIndex - 11]);
                    Taulu.transform.localPosition = new Vector3(positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.x,positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.y);
                    Taulu.name = "F" + (positiotaulukko.Count + 1);
                    Taulu.GetComponent<FriendTaulu>().profiilikuva.sprite = storestore;
                    positiotaulukko.Add(Taulu);
                    RectTransform MallanKokto = nayttoreika.GetComponent<RectTransform>();
                    // The content height grows with each added row, e.g. three rows give 170 * 3 =
                    // 510.
                    MallanKokto.sizeDelta = new Vector2(MallanKokto.sizeDelta.x,170 * positiotaulukko.Count);
                }
            }
        }
        BuildUpTheScoreBoardFirstTime();
    }

    /// <summary>
    /// No-login finish: hides the power-up marker, makes the "Bileet!" image opaque and hides
    /// "Handle". It fills the player's score with this run's distance (venypituusfloat / 100) only
    /// when no stored score was shown, so 1234 shows as 12.34.
    /// </summary>
    public void BuildUpTheScoreBoardNOLOGIN() {
        powermerkki.SetActive(false);
        
        buu.GetComponent<Image>().color = new Color (1,1,1,1);
        if (GameObject.Find("Handle") && GameObject.Find("Handle").GetComponent<Image>()) {
            GameObject.Find("Handle").GetComponent<Image>().color = new Color(1,1,1,0);
        }
        if (FriendShowSpace.GetComponent<FriendTaulu>().scorete.text == "-") {
            FriendShowSpace.GetComponent<FriendTaulu>().scorete.text = (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100f).ToString("#.##");
        }
    }

    /// <summary>
    /// Called after a run with a login. A player row removed earlier is reactivated and re-added
    /// with this run's distance. An existing row is updated only when the new distance is smaller
    /// than the shown one, e.g. 11.5 replaces 12.34 but 13 does not.
    /// </summary>
    public void BuildUpTheScoreBoard() {
        powermerkki.SetActive(false);

        
        buu.GetComponent<Image>().color = new Color (1,1,1,1);
        if (!myScoreKohta.activeSelf) {
            myScoreKohta.SetActive(true);
            positiotaulukko.Add(FriendShowSpace);
            positiotaulukko[positiotaulukko.Count - 1].GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite,FBIndicator.GetComponent<Text>().text,(GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100f).ToString("#.##"));
        } else if (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100f < float.Parse(myScoreKohta.GetComponent<FriendTaulu>().scorete.text)) {
            myScoreKohta.GetComponent<FriendTaulu>().scorete.text = (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100f).ToString("#.##");
        }

        // The top slot's position is saved before sorting because sorting can move a different row
        // to index 0; that row is then placed in the saved slot, and each later row goes 170 units
        // below the one before it.
        Vector3 katalogi = positiotaulukko[0].transform.localPosition;

        // The sort parses every row's score text as a float, so each row in the list must hold
        // numeric score text.
        positiotaulukko.Sort(delegate(GameObject x, GameObject y) {
            return float.Parse(x.GetComponent<FriendTaulu>().scorete.text).CompareTo(float.Parse(y.GetComponent<FriendTaulu>().scorete.text));
        });

        positiotaulukko[0].transform.localPosition = katalogi;

        // Ranks 1 to 3 get their own position colours; from rank 4 on the loop below resets them
        // to white.
        if (positiotaulukko.Count > 0) {
        positiotaulukko[0].GetComponent<FriendTaulu>().positio.color = new Color32(241,216,53,255);
        }
        if (positiotaulukko.Count > 1) {
        positiotaulukko[1].GetComponent<FriendTaulu>().positio.color = new Color32(179,183,186,255);
        }
        if (positiotaulukko.Count > 2) {
        positiotaulukko[2].GetComponent<FriendTaulu>().positio.color = new Color32(205,153,95,255);
        }
    
        for (int i = 0; i < positiotaulukko.Count; i += 1) {
            // Indices 0 to 8 (ranks 1 to 9) use font size 90; rank 10 and beyond use 60.
            if (i <= 8) {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 90;
                
            } else {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 60;
            }
            if (i >= 3) {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.color = new Color(1,1,1,1);
            }
            positiotaulukko[i].GetComponent<FriendTaulu>().positio.text = (i + 1) + "";
            if (i != 0) {
                positiotaulukko[i].transform.localPosition = new Vector3(positiotaulukko[i - 1].transform.localPosition.x,positiotaulukko[i - 1].transform.localPosition.y - 170);
            }
        }
    }

    /// <summary>
    /// First ranking after Aloita. A player without a positive stored score has their row hidden
    /// and removed, so the sort only sees numeric scores; myScoreKohta still points at that row so
    /// BuildUpTheScoreBoard can bring it back. No position is saved before sorting, since every row
    /// still shares the same starting spot.
    /// </summary>
    public void BuildUpTheScoreBoardFirstTime() {

        if (float.Parse(ScoreStore1.MyInfo[SceneManager.GetActiveScene().buildIndex - 11]) > 0) {
            positiotaulukko[0].GetComponent<FriendTaulu>().makeMe(ProfilePicture.sprite,FBIndicator.GetComponent<Text>().text,ScoreStore1.MyInfo[SceneManager.GetActiveScene().buildIndex - 11] + "");
            myScoreKohta = positiotaulukko[0];
        } else {
            myScoreKohta = positiotaulukko[0];
            positiotaulukko[0].SetActive(false);
            positiotaulukko.RemoveAt(0);
        }

        positiotaulukko.Sort(delegate(GameObject x, GameObject y) {
            return float.Parse(x.GetComponent<FriendTaulu>().scorete.text).CompareTo(float.Parse(y.GetComponent<FriendTaulu>().scorete.text));
        });

        if (positiotaulukko.Count > 0) {
            positiotaulukko[0].GetComponent<FriendTaulu>().positio.color = new Color32(241,216,53,255);
        }
        if (positiotaulukko.Count > 1) {
            positiotaulukko[1].GetComponent<FriendTaulu>().positio.color = new Color32(179,183,186,255);
        }
        if (positiotaulukko.Count > 2) {
            positiotaulukko[2].GetComponent<FriendTaulu>().positio.color = new Color32(205,153,95,255);
        }
    
        for (int i = 0; i < positiotaulukko.Count; i += 1) {
            if (i <= 8) {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 90;
                
            } else {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.fontSize = 60;
            }
            if (i >= 3) {
                positiotaulukko[i].GetComponent<FriendTaulu>().positio.color = new Color(1,1,1,1);
            }
            positiotaulukko[i].GetComponent<FriendTaulu>().positio.text = (i + 1) + "";
            if (i != 0) {
                positiotaulukko[i].transform.localPosition = new Vector3(positiotaulukko[i - 1].transform.localPosition.x,positiotaulukko[i - 1].transform.localPosition.y - 170);
            }
        }
    }

    public void Pikkaa() {
        StartCoroutine(PickTopThree());
    }

    /// <summary>
    /// Posts the level name and a count of 3, then splits the reply on ';' into entries and each
    /// entry on ':' before passing it to its row's makeTop. An empty reply hides the second and
    /// third rows and calls makeRetardedTop on the first. One entry hides the second and third
    /// rows, two entries hide the third, and entries past the third are ignored.
    /// </summary>
    IEnumerator PickTopThree() {
        WWWForm form = new WWWForm();

        string sendaa = "L" + (SceneManager.GetActiveScene().buildIndex - 13);
        form.AddField("levelnumber", sendaa);
        form.AddField("numberof",3);

        WWW download = new WWW(topURL, form);

        yield return download;

        if (download.text != string.Empty) {
            toparray = download.text.Split(';');
        } else {
            toparray = new string[0];
        }
        if (toparray.Length == 0) {
            secondTop.SetActive(false);
            thirdTop.SetActive(false);
            firstTop.GetComponent<FriendTaulu>().makeRetardedTop();
        } else if (toparray.Length == 1) {
            secondTop.SetActive(false);
            thirdTop.SetActive(false);
        } else if (toparray.Length == 2) {
            thirdTop.SetActive(false);
        }

        for (int i = 0; i < toparray.Length; i += 1) {
            if (i == 0 && toparray.Length > 0) {
                firstTop.SetActive(true);
                firstTop.GetComponent<FriendTaulu>().TopInfo = toparray[0].Split(':');

                firstTop.GetComponent<FriendTaulu>().makeTop();
            }
            if (i == 1 && toparray.Length > 1) {
                secondTop.SetActive(true);
                secondTop.GetComponent<FriendTaulu>().TopInfo = toparray[1].Split(':');

                secondTop.GetComponent<FriendTaulu>().makeTop();
            }
            if (i == 2 && toparray.Length > 2) {
                thirdTop.SetActive(true);
                thirdTop.GetComponent<FriendTaulu>().TopInfo = toparray[2].Split(':');

                thirdTop.GetComponent<FriendTaulu>().makeTop();
            }
        
            // This check runs once per entry, so it can fire only after the third row has been
            // filled with non-empty score text. It shows the share popup when this run is within
            // 0.1 of the third score or below it, e.g. 12.30 against 12.25 gives 0.05.
            if (PointsScript.instance.saajakaa) {
                if (thirdTop.activeSelf && sharebutton.activeSelf && thirdTop.GetComponent<FriendTaulu>().scorete.text != string.Empty && !GameObject.Find("ShareSpamL") && GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100f - float.Parse(thirdTop.GetComponent<FriendTaulu>().scorete.text) <= 0.1f) {
                    GameObject spam = Instantiate(Resources.Load("Prefabs/ShareSpamL", typeof(GameObject))) as GameObject;
                    spam.transform.SetParent(GameObject.Find("Canvas").transform, false);
                    spam.name = "ShareSpamL";
                    spam.GetComponent<Animator>().SetTrigger("getu");
                }
                if (GameObject.Find("ShareSpamRank")) {
                    if (!GameObject.Find("ShareSpamL") && sharebutton.activeSelf) {
                        // The rank share animation plays only when the "levelselect" preference
                        // matches this level's number (buildIndex - 13).
                        if (PlayerPrefs.GetInt("levelselect") == SceneManager.GetActiveScene().buildIndex - 13) {
                            GameObject.Find("ShareSpamRank").GetComponent<Image>().sprite = Resources.Load("Sprites/tausta1", typeof(Sprite)) as Sprite;
                            GameObject.Find("ShareSpamRank").GetComponent<Animator>().SetTrigger("getu");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides this board through its "godo" trigger, captures a screenshot through the
    /// "Screenshotti" object and shows it.
    /// </summary>
    public void Shareta() {
        gameObject.GetComponent<Animator>().SetTrigger("godo");
        GameObject RA = GameObject.Find("Screenshotti");
        RA.GetComponent<DoScreenshotnings>().TakeAnotherPieceOfMyScreenshotsBaby();
        RA.GetComponent<Animator>().SetTrigger("getu");
    }

    public void SharetaRank() {
        gameObject.GetComponent<Animator>().SetTrigger("godo");
        StartCoroutine(menerankingiin());
    }

    /// <summary>
    /// Waits 0.5 s after the "godo" trigger, calls escape on the player's RollBackPositions, and
    /// then loads the "Ranking" scene.
    /// </summary>
    IEnumerator menerankingiin() {
        yield return new WaitForSeconds (0.5f);

        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
        SceneManager.LoadScene("Ranking");
    }
}
