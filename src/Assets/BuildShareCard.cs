/*
 * Fills a share card's UI with name text, percent text and a sprite copied from another Image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class BuildShareCard : MonoBehaviour
{
    public Text namem;
    public Text percentti;
    public Image foto;
    public void Buildaa(string percent,string nimi, Image fotoni)
    {
        namem.text = nimi;
        // An exact "100%" leaves percentti's current text unchanged.
        if(percent != "100%")
        {
            percentti.text = percent;
        }
        foto.sprite = fotoni.sprite;
    }
}
