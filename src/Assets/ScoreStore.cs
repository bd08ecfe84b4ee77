/*
 * Stores the player's row (MyInfo) and the friends' rows (FriendList); each row's fields 0, 1 and
 * 2 are what reach the display calls, and field 2 is parsed as a score. AddMe or MakeOnFly fill
 * MyInfo, and AddSingleFriend parses the friend rows. AddFriends and UpdateFriends join friend IDs
 * with ':' and pass them to the GetPlayerScores component on the same object. GimmeTopThree waits
 * until FriendList exists, then ranks the friends together with the player and fills the Top1 to
 * Top3 objects.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Facebook.Unity;
using System.Text.RegularExpressions;

public class ScoreStore : MonoBehaviour
{
    /// <summary>
    /// Stays null until AddSingleFriend runs. WaitAndGive polls for that.
    /// </summary>
    public List<List<string>> FriendList;

    public string[] MyInfo;
    public string[] FriendStrings;
    public List<string> friendIDt;
    string FriendString;

    public string[] first;
    public string[] second;
    public string[] third;

    public void GimmeTopThree()
    {
        StartCoroutine(WaitAndGive());
    }

    /// <summary>
    /// Works on a copy of FriendList with MyInfo appended last. It picks the first, second and
    /// third entries by int.Parse of field 2. second and third are reset to new arrays first, so
    /// values from an earlier run do not carry over.
    /// </summary>
    IEnumerator WaitAndGive()
    {
        List<List<string>> paikko = new List<List<string>>();
        while (FriendList == null)
        {

            yield return new WaitForEndOfFrame();
        }
       
        List<List<string>> RankinList = new List<List<string>>(FriendList);
        // MyInfo goes last, which matters for ties: every comparison below uses >=, so a later
        // entry wins a tie.
        RankinList.Add((MyInfo).ToList<string>());

        second = new string[3];
        third = new string[3];

        // With no friends, only first is filled and no Top objects are updated.
        if (RankinList.Count == 1)
        {
            first = new string[3];
            first[0] = MyInfo[0];
            first[1] = MyInfo[1];
            first[2] = MyInfo[2];
        }
        else
        {
            if (RankinList.Count == 2)
            {
                // With exactly two entries, a tie puts index 1, the player, first. Top3 is turned
                // opaque black because it has no entry.
                if (int.Parse(RankinList[1][2]) >= int.Parse(RankinList[0][2]))
                {
                    paikko.Add(RankinList[1]);
                    paikko.Add(RankinList[0]);
                }
                else
                {
                    paikko.Add(RankinList[0]);
                    paikko.Add(RankinList[1]);
                }
                first = new string[3];
                first[0] = paikko[0][0];
                first[1] = paikko[0][1];
                first[2] = paikko[0][2];
                second = new string[3];
                second[0] = paikko[1][0];
                second[1] = paikko[1][1];
                second[2] = paikko[1][2];
                GameObject.Find("Top1").GetComponent<FriendLevelRanking>().BuildUpOnMainMenu(first[0], first[1], float.Parse(first[2]));
                GameObject.Find("Top2").GetComponent<FriendLevelRanking>().BuildUpOnMainMenu(second[0], second[1], float.Parse(second[2]));
                GameObject.Find("Top3").GetComponent<Image>().color = new Color(0, 0, 0, 1);
            }
            else
            {
                if (RankinList.Count >= 3)
                {
                    int[] indeksit = new int[3];
                    int[] scoret = new int[3];
                    // The -1 sentinels make any score of -1 or higher fill an empty slot. With
                    // three or more entries, each slot therefore ends up with an index.
                    indeksit[0] = -1;
                    scoret[0] = -1;
                    indeksit[1] = -1;
                    scoret[1] = -1;
                    indeksit[2] = -1;
                    scoret[2] = -1;
                    for (int i = 0; i < RankinList.Count; i++)
                    {
                        // A single pass that inserts into three slots and shifts lower ones down.
                        // Example: scores 5, 8, 8 give [5,-1,-1], then [8,5,-1], then [8,8,5] with
                        // indices [2,1,0], so the later 8 ranks first.
                        if (int.Parse(RankinList[i][2]) >= scoret[0])
                        {
                            scoret[2] = scoret[1];
                            indeksit[2] = indeksit[1];
                            scoret[1] = scoret[0];
                            indeksit[1] = indeksit[0];
                            scoret[0] = int.Parse(RankinList[i][2]);
                            indeksit[0] = i;
                        }
                        else
                        {
                            if (int.Parse(RankinList[i][2]) >= scoret[1])
                            {
                                scoret[2] = scoret[1];
                                indeksit[2] = indeksit[1];
                                scoret[1] = int.Parse(RankinList[i][2]);
                                indeksit[1] = i;
                            }
                            else
                            {
                                if (int.Parse(RankinList[i][2]) >= scoret[2])
                                {
                                    scoret[2] = int.Parse(RankinList[i][2]);
                                    indeksit[2] = i;
                                }
                            }

                        }

                    }
                    first = new string[3];
                    first[0] = RankinList[indeksit[0]][0];
                    first[1] = RankinList[indeksit[0]][1];
                    first[2] = RankinList[indeksit[0]][2];
                    second = new string[3];
                    second[0] = RankinList[indeksit[1]][0];
                    second[1] = RankinList[indeksit[1]][1];
                    second[2] = RankinList[indeksit[1]][2];
                    third = new string[3];
                    third[0] = RankinList[indeksit[2]][0];
                    third[1] = RankinList[indeksit[2]][1];
                    third[2] = RankinList[indeksit[2]][2];

                    GameObject.Find("Top1").GetComponent<FriendLevelRanking>().BuildUpOnMainMenu(first[0], first[1], float.Parse(first[2]));
                    GameObject.Find("Top2").GetComponent<FriendLevelRanking>().BuildUpOnMainMenu(second[0], second[1], float.Parse(second[2]));
                    GameObject.Find("Top3").GetComponent<FriendLevelRanking>().BuildUpOnMainMenu(third[0], third[1], float.Parse(third[2]));
                }
            }


        }


    }

    /// <summary>
    /// Stores the caller's array itself, not a copy, so stripping non-digits from element 0 also
    /// changes the caller's array.
    /// </summary>
    public void AddMe(string[] arr)
    {
        MyInfo = arr;
        MyInfo[0] = Regex.Replace(MyInfo[0], "[^0-9]+", string.Empty);
    }

    /// <summary>
    /// Builds a 48-entry row: the code as digits, the name, the levelselect pref as the score, and
    /// "0,00" in entries 3 to 47. The regex removes the minus sign, so -123 becomes "123".
    /// </summary>
    public void MakeOnFly(string nimi, long code)
    {
        MyInfo = new string[48];
        MyInfo[0] = code.ToString();
        MyInfo[1] = nimi;
        MyInfo[2] = PlayerPrefs.GetInt("levelselect").ToString();
        for (int i = 3; i <= 47; i++)
        {
            MyInfo[i] = "0,00";
        }
        MyInfo[0] = Regex.Replace(MyInfo[0], "[^0-9]+", string.Empty);
    }

    /// <summary>
    /// Each string is split on ':' into one FriendList row. Only the first row's field 0 is
    /// stripped of non-digits. An empty array leaves FriendStrings as a one-item placeholder and
    /// FriendList empty.
    /// </summary>
    public void AddSingleFriend(string[] arr)
    {
        if (arr.Length > 0)
        {
            FriendStrings = arr;
        }
        else
        {
            FriendStrings = new string[] { "llll" };
        }

        FriendList = new List<List<string>>();
        for (int i = 0; i < arr.Length; i++)
        {
            string[] temp = arr[i].Split(':');
            if (i == 0)
            {
                temp[0] = Regex.Replace(temp[0], "[^0-9]+", string.Empty);
            }
            FriendList.Add(temp.ToList<string>());
        }
    }

    public void AddFriends(List<string> yarr)
    {
        friendIDt = yarr;

        FriendString = string.Join(":", friendIDt.ToArray());
        GetComponent<GetPlayerScores>().GetFriendScoret(FriendString);
    }

    /// <summary>
    /// Sends the same request as AddFriends with the stored IDs, so AddFriends must have set
    /// friendIDt first.
    /// </summary>
    public void UpdateFriends()
    {
        FriendString = string.Join(":", friendIDt.ToArray());
        GetComponent<GetPlayerScores>().GetFriendScoret(FriendString);
    }

    /// <summary>
    /// Downloads a 128x128 square picture from the Facebook Graph API for each friend ID that has
    /// no child of that name yet. It stores the picture as an Image on a new child named after the
    /// ID, so IDs that were already fetched are skipped.
    /// </summary>
    IEnumerator GetFriendPics()
    {
        int t = 0;
        while (t < friendIDt.Count)
        {
            // Unity's bool conversion makes a missing child compare equal to false.
            if (this.gameObject.transform.Find(friendIDt[t].ToString()) == false)
            {
                string stringToDownload = "https://graph.facebook.com/" + friendIDt[t].ToString() + "/picture?type=square&height=128&width=128";
                WWW url = null;
                url = new WWW(stringToDownload);
                yield return url;


                Sprite sprite = Sprite.Create(url.texture, new Rect(0, 0, url.texture.width, url.texture.height), new Vector2(0, 0));

                GameObject spritestore = new GameObject(friendIDt[t].ToString());
                spritestore.transform.SetParent(this.gameObject.transform);

                spritestore.AddComponent<Image>();

                spritestore.GetComponent<Image>().sprite = sprite;
            }
            t++;
        }
    }
}
