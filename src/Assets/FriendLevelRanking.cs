/*
 * Fills one ranking row: a name and a passed-level count (scoretus), which aloita shows as a
 * percentage of 45 levels; BuildUpOnMainMenu also takes the player's own picture from PicStorage
 * when the id matches.
 */
using UnityEngine;
using UnityEngine.UI;

// Rankingin rivi: kuva, nimi ja eteneminen (lapaistyt tasot) prosentteina 45 tasosta.
public class FriendLevelRanking : MonoBehaviour
{
    public Text scoreteksti;
    public Text nametus;
    public Image profpic;
    public float scoretus; // lapaistyt tasot

    // Paavalikon Top1-3: oma kuva PicStoragelta
    public void BuildUpOnMainMenu(string id, string nimi, float taso)
    {
        GameObject varasto = GameObject.FindGameObjectWithTag("PicStorage");
        if (id == varasto.GetComponent<ScoreStore>().MyInfo[0])
        {
            profpic.sprite = varasto.GetComponent<Image>().sprite;
        }
        MakeScore(id, nimi, taso);
        aloita();
    }

    public void MakeMyScore(Sprite kuva, string nimi, float taso)
    {
        profpic.sprite = kuva;
        nametus.text = nimi;
        scoretus = taso;
    }

    public void MakeScore(string id, string nimi, float taso)
    {
        nametus.text = nimi;
        scoretus = taso;
    }

    public void aloita()
    {
        // The share is floored: 9 levels gives 9 / 45 * 100 = 20, shown as "20%", and 44 gives
        // 97.8, shown as "97%".
        scoreteksti.text = Mathf.FloorToInt(scoretus / 45f * 100f) + "%";
    }
}
