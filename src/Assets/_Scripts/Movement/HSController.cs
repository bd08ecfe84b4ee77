using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// Lahettaa tason uuden parhaan pituuden palvelimelle (HandCollide voiton jalkeen).
public class HSController : MonoBehaviour
{
    string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server

    string addScoreURL = "http://scores.example/addscore.php";

    public void Postaa(int levelselect, long userId, float stretch)
    {
        StartCoroutine(PostScore(levelselect, userId, stretch));
    }

    IEnumerator PostScore(int levelselect, long userId, float stretch)
    {
        // pelattu taso samassa muodossa kuin ScoreBoardScriptin gettopthree2.php-kyselyssa (levelselect on pelaajan eteneminen)
        string level = "L" + (SceneManager.GetActiveScene().buildIndex - 13);
        string score = stretch.ToString();
        string hash = MD5Test.Md5Sum(level + userId + score + secretKey);

        WWWForm form = new WWWForm();
        form.AddField("levelnumber", level);
        form.AddField("playerID", userId.ToString());
        form.AddField("score", score);
        form.AddField("hash", hash);

        WWW hs_post = new WWW(addScoreURL, form);
        yield return hs_post;
    }
}
