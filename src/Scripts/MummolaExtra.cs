/*
 * Replaces the old object and two shelves with new versions. vanha, hylly1 and hylly2 are hidden
 * and lose their colliders but stay active. uusi and the two replacement shelves are activated,
 * and "tomat (1)" is flagged to splat through SplatOnFall.
 */
using UnityEngine;

public class MummolaExtra : MonoBehaviour {

    public GameObject vanha;
    public GameObject uusi;
    public GameObject hylly1;
    public GameObject hylly2;
    public GameObject hylly1kaks;
    public GameObject hylly2kaks;

    public void TuhoaVanha()
    {
        vanha.GetComponent<SpriteRenderer>().enabled = false;
        vanha.GetComponent<PolygonCollider2D>().enabled = false;
        uusi.SetActive(true);
        hylly1.GetComponent<SpriteRenderer>().enabled = false;
        hylly2.GetComponent<SpriteRenderer>().enabled = false;
        hylly1.GetComponent<BoxCollider2D>().enabled = false;
        hylly2.GetComponent<BoxCollider2D>().enabled = false;
        hylly1kaks.SetActive(true);
        hylly2kaks.SetActive(true);
        GameObject.Find("tomat (1)").GetComponent<SplatOnFall>().splat = true;
    }
}
