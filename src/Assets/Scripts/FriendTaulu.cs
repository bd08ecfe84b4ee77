using UnityEngine;
using UnityEngine.UI;

// Tulostaulun rivi tason lopussa: sijoitus, kuva, nimi ja tason paras pituus metreina.
public class FriendTaulu : MonoBehaviour
{
    public Text scorete;
    public Text nimite;
    public Text positio;
    public Image profiilikuva;
    public string[] TopInfo; // gettopthree2.php:n rivi: id, nimi, pituus

    public void makeMe(Sprite kuva, string nimi, string score)
    {
        profiilikuva.sprite = kuva;
        nimite.text = nimi;
        scorete.text = score;
    }

    public void makeFriend(string id, string nimi, string score)
    {
        nimite.text = nimi;
        scorete.text = score;
    }

    public void makeTop()
    {
        nimite.text = TopInfo[1];
        scorete.text = TopInfo[2];
        profiilikuva.color = new Color(1f, 1f, 1f, 1f);
    }

    // Palvelimelta ei tullut yhtaan tulosta: "Loading high scores" pois
    public void makeRetardedTop()
    {
        nimite.text = string.Empty;
        scorete.text = "-";
    }
}
