/*
 * Builds the ranking screen from the scene object tagged PicStorage, whose ScoreStore, DontDestroy
 * and Image components supply the scores, the display name and the profile picture. When
 * Login.FB.IsLoggedIn, Start turns the FriendShowSpace row into the player's own row, clones it
 * once per friend, sorts every row by score and stacks them 60 units apart. Otherwise it shows
 * only the player's row. Sharing stays locked until StarttaaRektumi runs; Shareta then animates a
 * share card, and ShareFinally finishes it. Every scene change plays a page sound, fires the
 * camera's PageChange trigger and waits 0.56 s first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour
{
    GameObject shankkunen;
    GameObject kankkunen;
    public Image taikakuva;

    public GameObject[] pageSounds;
    public GameObject sharetext;
    /// <summary>
    /// Starts false, so Shareta does nothing until StarttaaRektumi sets it.
    /// </summary>
    bool CanShare;
    GameObject kortti;

    /// <summary>
    /// Holds every row on screen: the player's row first, then each friend clone. Start sorts it by
    /// score and then uses its order to set each row's vertical position.
    /// </summary>
    public List<GameObject> positiotaulukko = new List<GameObject>();

    GameObject ScoreStorageSystem;
    public ScoreStore ScoreStore1;

    public GameObject FBIndicator;
    public Image ProfilePicture;
    public GameObject taustakuva;
    public GameObject sharebut;
    public GameObject menubut;

    public GameObject FriendShowSpace;
    public GameObject nayttoreika;
    public ScrollRect rektumi;

    /// <summary>
    /// Lets the list scroll and unlocks Shareta.
    /// </summary>
    public void StarttaaRektumi()
    {
        rektumi.enabled = true;
        CanShare = true;
    }

    public void restartthis()
    {
        StartCoroutine(backtothis());
    }
    /// <summary>
    /// Reloads the Ranking scene. The 0.56 s wait gives the sound and the PageChange animation time
    /// to play before the scene is replaced.
    /// </summary>
    IEnumerator backtothis()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");

        yield return new WaitForSeconds(0.56F);

        SceneManager.LoadScene("Ranking");

    }




    /// <summary>
    /// Runs only after StarttaaRektumi. When logged in, it picks a share card by the Language pref
    /// and the player's level, fills it from the player's row and hides the ranking UI. When logged
    /// out, it sends the player to Options.
    /// </summary>
    public void Shareta()
    {
        if (CanShare == true)
        {
            if (Login.FB.IsLoggedIn)
            {
                // This default card stays in use when Language is none of 1 to 4.
                kortti = GameObject.Find("ShareCard");

                if (PlayerPrefs.GetInt("Language") == 1)
                {
                    // MyInfo[2] is compared as text, so only the exact string "45" picks the 100
                    // variant of the card.
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        kortti = GameObject.Find("ShareCard100");
                    }
                    else
                    {
                        kortti = GameObject.Find("ShareCard");
                    }
                }

                else if (PlayerPrefs.GetInt("Language") == 2)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        kortti = GameObject.Find("ShareCard100K");
                    }
                    else
                    {
                        kortti = GameObject.Find("ShareCardK");
                    }
                }
                else if (PlayerPrefs.GetInt("Language") == 3)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        kortti = GameObject.Find("ShareCard100K2");
                    }
                    else
                    {
                        kortti = GameObject.Find("ShareCardK2");
                    }
                }
                else if (PlayerPrefs.GetInt("Language") == 4)
                {
                    if (ScoreStore1.MyInfo[2] == "45")
                    {
                        kortti = GameObject.Find("ShareCard100J");
                    }
                    else
                    {
                        kortti = GameObject.Find("ShareCardJ");
                    }
                }

                kortti.GetComponent<Animator>().SetTrigger("getu");
                // The card is built from the player's own row (FriendShowSpace), not from
                // whichever row is at the top after sorting.
                kortti.GetComponent<BuildShareCard>().Buildaa(FriendShowSpace.GetComponent<FriendLevelRanking>().scoreteksti.text, FriendShowSpace.GetComponent<FriendLevelRanking>().nametus.text, FriendShowSpace.GetComponent<FriendLevelRanking>().profpic);

                // GameObject.Find only returns active objects, so levelranktext and ScrollView
                // must still be active when this line runs.
                GameObject.Find("levelranktext").SetActive(false);
                GameObject.Find("ScrollView").SetActive(false);
                sharebut.SetActive(false);
                menubut.SetActive(false);


                // Kankku and Shankku are hidden right away and only shown again by NapitTakas,
                // after the card's getu animation has had 0.75 s to play.
                kankkunen = kortti.transform.FindChild("Kankku").gameObject;
                shankkunen = kortti.transform.FindChild("Shankku").gameObject;
                shankkunen.SetActive(false);
                kankkunen.SetActive(false);
                taustakuva.SetActive(false);
                StartCoroutine(NapitTakas());
            }
            else
            {
                // Resets Varoitettu to 0 before opening Options.
                PlayerPrefs.SetInt("Varoitettu", 0);
                StartCoroutine(BackToOptions());

            }
        }
    }


    IEnumerator Muumuu()
    {
        yield return new WaitForSeconds(.25f);
        sharetext.SetActive(true);
    }
    /// <summary>
    /// Runs 0.75 s after Shareta. It makes the screenshareeja text opaque white and shows the
    /// Kankku and Shankku children. It relies on the kortti, kankkunen and shankkunen fields that
    /// Shareta set.
    /// </summary>
    IEnumerator NapitTakas()
    {
        yield return new WaitForSeconds(.75f);
        kortti.transform.FindChild("screenshareeja").gameObject.GetComponent<Text>().color = new Color(1, 1, 1, 1);
        kankkunen.SetActive(true);
        shankkunen.SetActive(true);
    }
    /// <summary>
    /// Hides the two card children and makes the screenshareeja text fully transparent. Muumuu then
    /// shows sharetext 0.25 s later. This needs Shareta to have run first, or the fields are still
    /// null.
    /// </summary>
    public void ShareFinally()
    {
        shankkunen.SetActive(false);
        kankkunen.SetActive(false);
        kortti.transform.FindChild("screenshareeja").gameObject.GetComponent<Text>().color = new Color(0, 0, 0, 0);
        StartCoroutine(Muumuu());
    }

    /// <summary>
    /// Both branches read the PicStorage object. The logged-in branch builds and orders the whole
    /// friend list; the logged-out branch shows only the player's own row.
    /// </summary>
    void Start()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        StartCoroutine(TeePisteet());

        if (Login.FB.IsLoggedIn)
        {

            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");
            ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();
            FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;



            // MyInfo[2] is parsed as a float and used as the player's score. The player's row
            // becomes the first entry in positiotaulukko.
            FriendShowSpace.GetComponent<FriendLevelRanking>().MakeMyScore(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, float.Parse(ScoreStore1.MyInfo[2]));
            positiotaulukko.Add(FriendShowSpace);

            // The check uses FriendStrings, but the loop runs over FriendList. When
            // AddSingleFriend gets an empty array it stores a one-item FriendStrings and an empty
            // FriendList, so no clones are made.
            if (ScoreStorageSystem.GetComponent<ScoreStore>().FriendStrings.Length > 0)
            {
                for (int a = 0; a < ScoreStorageSystem.GetComponent<ScoreStore>().FriendList.Count; a++)
                {
                    // Passing true keeps the clone's world position under the same parent. The
                    // next line moves it onto the last row's local position anyway.
                    GameObject FriendSpaceMeister = Instantiate(FriendShowSpace, FriendShowSpace.transform.parent, true);
                    FriendSpaceMeister.GetComponent<FriendLevelRanking>().MakeScore(ScoreStore1.FriendList[a][0], ScoreStore1.FriendList[a][1], float.Parse(ScoreStore1.FriendList[a][2]));
                    FriendSpaceMeister.transform.localPosition = new Vector3(positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.x, positiotaulukko[positiotaulukko.Count - 1].transform.localPosition.y);
                    // Names the clone from the row count before it is added. The first friend
                    // becomes "F2", the second "F3".
                    FriendSpaceMeister.name = "F" + (positiotaulukko.Count + 1).ToString();
                    FriendSpaceMeister.GetComponent<FriendLevelRanking>().profpic.sprite = taikakuva.sprite;
                    positiotaulukko.Add(FriendSpaceMeister);
                    RectTransform jee = nayttoreika.GetComponent<RectTransform>();
                    // Resizes the scroll content after each clone. Example: the player plus two
                    // friends gives a count of 3 after the last add, so the height is 60*3+60 =
                    // 240.
                    jee.sizeDelta = new Vector2(jee.sizeDelta.x, 60 * positiotaulukko.Count + 60);
                }
            }

            // Sorts rows by scoretus in descending order (y is compared to x), so the highest
            // score comes first.
            positiotaulukko.Sort((GameObject x, GameObject y) => y.GetComponent<FriendLevelRanking>().scoretus.CompareTo(x.GetComponent<FriendLevelRanking>().scoretus));

            // Every row starts on the template's position, so each row is placed 60 below the one
            // before it. Example: scores 10, 30, 20 end up as 30 at y0, 20 at y0-60 and 10 at
            // y0-120.
            for (int i = 1; i < positiotaulukko.Count; i++)
            {
                positiotaulukko[i].transform.localPosition = new Vector3(positiotaulukko[i - 1].transform.localPosition.x, positiotaulukko[i - 1].transform.localPosition.y - 60);
            }

            for (int i = 0; i < positiotaulukko.Count; i++)
            {
                positiotaulukko[i].GetComponent<FriendLevelRanking>().aloita();
            }
            // Colours the player's own name yellow wherever its row lands after sorting.
            FriendShowSpace.GetComponent<FriendLevelRanking>().nametus.color = Color.yellow;
        }

        else if (!Login.FB.IsLoggedIn)
        {
            ScoreStorageSystem = GameObject.FindGameObjectWithTag("PicStorage");
            ScoreStore1 = ScoreStorageSystem.GetComponent<ScoreStore>();
            FBIndicator.GetComponent<Text>().text = ScoreStorageSystem.GetComponent<DontDestroy>().nimi;
            ProfilePicture.sprite = ScoreStorageSystem.GetComponent<Image>().sprite;

            // When MyInfo is empty, the score falls back to the levelselect pref.
            if (ScoreStore1.MyInfo.Length > 0)
            {
                FriendShowSpace.GetComponent<FriendLevelRanking>().MakeMyScore(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, float.Parse(ScoreStore1.MyInfo[2]));
            }
            else
            {
                FriendShowSpace.GetComponent<FriendLevelRanking>().MakeMyScore(ProfilePicture.sprite, FBIndicator.GetComponent<Text>().text, PlayerPrefs.GetInt("levelselect"));
            }
            FriendShowSpace.GetComponent<FriendLevelRanking>().aloita();
        }
    }

    /// <summary>
    /// Fires the camera's Feidaa trigger 0.5 s after Start.
    /// </summary>
    IEnumerator TeePisteet()
    {
        yield return new WaitForSeconds(.5f);
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("Feidaa");
    }




    public void BackToMenu()
    {
        StartCoroutine(BackToMenuJuu());
    }

    /// <summary>
    /// Plays the page sound, fires PageChange, waits 0.56 s and loads MainMenu.
    /// </summary>
    IEnumerator BackToMenuJuu()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");

        yield return new WaitForSeconds(0.56F);
        SceneManager.LoadScene("MainMenu");

    }

    /// <summary>
    /// Same transition as BackToMenuJuu, but it loads Options. Shareta uses it when the player is
    /// not logged in.
    /// </summary>
    IEnumerator BackToOptions()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");

        yield return new WaitForSeconds(0.56F);
        SceneManager.LoadScene("Options");
    }

}
