/*
 * Drives a share panel. Awake instantiates the shareonfacebook prefab from Resources as a child of
 * this object. Public methods toggle the cancel and share buttons and the sharing text, and GoDown
 * triggers exit animations on this object and on ScoreBoard.
 */
using UnityEngine;
using System.Collections;


public class DoScreenshotnings : MonoBehaviour
{

    public Texture2D text;
    public GameObject cancelbuttoni;
    public GameObject sharetusbuttoni;
    public GameObject sharingtext;

    void Awake()
    {
        GameObject fb = (GameObject)Instantiate(Resources.Load("Prefabs/shareonfacebook", typeof(GameObject)), this.transform);
        fb.name = "shareonfacebook";
    }

    public void TakeAnotherPieceOfMyScreenshotsBaby()
    {
        cancelbuttoni.SetActive(false);
        sharetusbuttoni.SetActive(false);
        // StartCoroutine runs ScreenCap up to its first yield immediately, so the buttons hidden
        // above are shown again within this same call.
        StartCoroutine(ScreenCap());
    }

    IEnumerator ScreenCap()
    {
        cancelbuttoni.SetActive(true);
        sharetusbuttoni.SetActive(true);
        yield return new WaitForEndOfFrame();
    }

    public void GoDown()
    {
        // Needs an active object named ScoreBoard with an Animator; Find returns null otherwise,
        // and the call throws.
        GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("getu");

        this.gameObject.GetComponent<Animator>().SetTrigger("godo");
        NoMoreLoadingu();
    }
    public void StopMeddling()
    {
        sharingtext.SetActive(true);
        cancelbuttoni.SetActive(false);
        sharetusbuttoni.SetActive(false);
    }
    public void NoMoreLoadingu()
    {
        sharingtext.SetActive(false);
    }
}
