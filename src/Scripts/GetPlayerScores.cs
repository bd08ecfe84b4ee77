/*
 * Two coroutines fetch score rows from the score server and pass the split text to the ScoreStore
 * on the same object, whose DontDestroy supplies the nickname. The player's reply is split on ':'
 * into fields, and the friends' reply is split on ';' into one row string per friend.
 */
using System;
using System.Collections;
using UnityEngine;

// Hakee palvelimelta pelaajan ja kavereiden tulosrivit (id:nimi:eteneminen:45 tason pituudet) ScoreStorelle.
public class GetPlayerScores : MonoBehaviour
{
    public long playerID; // pelaajan id

    string playerURL = "http://scores.example/getplayerscores.php?";
    string friendURL = "http://scores.example/getfriendscores.php?";

    public void GetPlayerScoret(long id)
    {
        playerID = id;
        StartCoroutine(HaePelaaja(id));
    }

    IEnumerator HaePelaaja(long id)
    {
        WWW hs_get = new WWW(playerURL + "playerID=" + id);
        yield return hs_get;
        // An error or an empty body builds the row locally from the nickname and the id.
        if (string.IsNullOrEmpty(hs_get.error) && !string.IsNullOrEmpty(hs_get.text))
        {
            GetComponent<ScoreStore>().AddMe(hs_get.text.Split(':'));
        }
        else
        {
            // ei yhteytta: tehdaan rivi itse
            GetComponent<ScoreStore>().MakeOnFly(GetComponent<DontDestroy>().nimi, id);
        }
    }

    public void GetFriendScoret(string ids)
    {
        StartCoroutine(HaeKaverit(ids));
    }

    IEnumerator HaeKaverit(string ids)
    {
        WWW hs_get = new WWW(friendURL + "ids=" + ids);
        yield return hs_get;
        // On an error nothing reaches ScoreStore, while an empty reply gives it an empty array.
        if (string.IsNullOrEmpty(hs_get.error))
        {
            GetComponent<ScoreStore>().AddSingleFriend(hs_get.text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
