/*
 * Runs the tutorial and credits scenes, choosing its behaviour by the active scene name. Start
 * sets the localized tap sprite and decides when a key press is allowed, which is right away or
 * after 10 s. Update scrolls the text, reacts when the music stops and turns any key press into
 * BackToMenuJuu, which loads the next scene for that scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class TutorialShow : MonoBehaviour
{


    public GameObject[] pageSounds;
    /// <summary>
    /// Makes the music-end branch in TutorialScreen run only once.
    /// </summary>
    bool kakka = true;
    /// <summary>
    /// While false, key presses are ignored.
    /// </summary>
    bool annalupa = false;

    public GameObject teksti;
    public GameObject musat;

    void Start()
    {
        // TutorialScreen2 plays a page sound and accepts keys immediately.
        if (SceneManager.GetActiveScene().name == "TutorialScreen2")
        {
            pageSounds[0].GetComponent<AudioSource>().Play();
            annalupa = true;
        }
        else
        {
            // The credits scene swaps the tap sprite by the Language pref, accepts keys at once
            // and watches the first child of MenuMusic as its music. In every other scene musat is
            // not set here, so it must already reference an object with an AudioSource.
            if (SceneManager.GetActiveScene().name == "CREDITMENUSTA")
            {
                if (PlayerPrefs.GetInt("Language") == 2)
                {
                    GameObject tapKuva = GameObject.Find("TapKuva");
                    tapKuva.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_china", typeof(Sprite)) as Sprite;
                }
                if (PlayerPrefs.GetInt("Language") == 3)
                {
                    GameObject tapKuva = GameObject.Find("TapKuva");
                    tapKuva.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_traditional", typeof(Sprite)) as Sprite;
                }
                if (PlayerPrefs.GetInt("Language") == 4)
                {
                    GameObject tapKuva = GameObject.Find("TapKuva");
                    tapKuva.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_japanese", typeof(Sprite)) as Sprite;
                }
                    annalupa = true;
                musat = GameObject.Find("MenuMusic").transform.GetChild(0).gameObject;
            }
            else
            {
                if (PlayerPrefs.GetInt("Language") == 2)
                {
                    GameObject tapKuva = GameObject.Find("TapKuva");
                    tapKuva.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_china", typeof(Sprite)) as Sprite;
                }
                if (PlayerPrefs.GetInt("Language") == 3)
                {
                    GameObject tapKuva = GameObject.Find("TapKuva");
                    tapKuva.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_traditional", typeof(Sprite)) as Sprite;
                }
                if (PlayerPrefs.GetInt("Language") == 4)
                {
                    GameObject tapKuva = GameObject.Find("TapKuva");
                    tapKuva.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_japanese", typeof(Sprite)) as Sprite;
                }
                // Other scenes, including TutorialScreen, accept keys only once lupaantaja has
                // waited 10 s.
                StartCoroutine(lupaantaja());
            }
        }
    }
    IEnumerator lupaantaja()
    {
        yield return new WaitForSeconds(10);
        annalupa = true;
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().name == "TutorialScreen" || SceneManager.GetActiveScene().name == "CREDITMENUSTA")
        {

            // Moves the text up 0.02 units each frame, so the scroll speed depends on the frame
            // rate.
            teksti.transform.Translate(Vector3.up*.02f);
        }

        // Once the TutorialScreen music stops, it destroys the Musa object and loads ObvonoSplash
        // 17 s later.
        if (SceneManager.GetActiveScene().name == "TutorialScreen" && musat.GetComponent<AudioSource>().isPlaying == false && kakka == true)
        {
            kakka = false;
            Destroy (GameObject.Find ("Musa"));
            StartCoroutine (kakkapakka ());
        }

        // The credits scene goes back to MainMenu as soon as its music stops.
        if (SceneManager.GetActiveScene().name == "CREDITMENUSTA" && musat.GetComponent<AudioSource>().isPlaying == false)
        {
            Destroy (GameObject.Find ("Musa"));
            StartCoroutine (BackToMenuJuu ());

        }

        if (Input.anyKeyDown && annalupa == true)
        {
            StartCoroutine(BackToMenuJuu());
        }

    }

    IEnumerator kakkapakka()
    {
        yield return new WaitForSeconds(17);
        SceneManager.LoadScene("ObvonoSplash");
    }

    /// <summary>
    /// TutorialScreen destroys Musa and loads ObvonoSplash, and CREDITMENUSTA loads MainMenu, both
    /// without waiting. TutorialScreen2 plays a random page sound, fires PageChange and waits 0.56
    /// s.
    /// </summary>
    IEnumerator BackToMenuJuu()
    {
        if (SceneManager.GetActiveScene().name == "TutorialScreen")
        {
            Destroy(GameObject.Find("Musa"));
            SceneManager.LoadScene("ObvonoSplash");
        }

        else
        {
            if (SceneManager.GetActiveScene().name == "CREDITMENUSTA")
            {
                SceneManager.LoadScene("MainMenu");
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "TutorialScreen2")
                {
                    pageSounds[UnityEngine.Random.Range(0, pageSounds.Length)].GetComponent<AudioSource>().Play();
                    Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
                    yield return new WaitForSeconds(0.56F);
                }
            }
        }

    }

}
