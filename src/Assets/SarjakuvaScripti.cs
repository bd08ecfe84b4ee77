/*
 * Shows a comic panel centred just above the camera and waits for any key before the game moves
 * on. Awake places the object and swaps the "press any key" sprite according to the saved Language
 * setting. Show reveals the panel and polls input; on a key press it records in PlayerPrefs that
 * the start animation was seen, plays the page-end animation, and hands over to the player's
 * RollBackPositions coroutine. showENDCREDITS runs a second panel the same way, then destroys the
 * sound and keybinding objects and loads the tutorial scene. Both waiting loops poll the shared
 * showing flag.
 */
using System.Collections;
using UnityEngine;

public class SarjakuvaScripti : MonoBehaviour
{
    /// <summary>
    /// Both wait loops run only while this is true, so clearing it from outside also ends a wait.
    /// </summary>
    public bool showing; //tutki pressanytekst havaitsija
    public bool seenalready;
    public GameObject teksti;
    public GameObject tektsi2;
    public SpriteRenderer sarjis;

    public GameObject sarjis2;

    void Awake()
    {
        // Uses z 0 here, while showENDCREDITS uses z 0.3.
        gameObject.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y + 0.3f,0);

        // Language values 2, 3 and 4 load localized prompt sprites; any other value keeps the
        // sprite already assigned in the scene.
        if (PlayerPrefs.GetInt("Language") == 2)
        {
            teksti.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_china", typeof(Sprite)) as Sprite;
        }
        else if (PlayerPrefs.GetInt("Language") == 3)
        {
            teksti.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_traditional", typeof(Sprite)) as Sprite;
        }
        else if (PlayerPrefs.GetInt("Language") == 4)
        {
            teksti.GetComponent<SpriteRenderer>().sprite = Resources.Load("Sprites/Effects/press_any_key_japanese", typeof(Sprite)) as Sprite;
            // The Japanese prompt is scaled to 80% of its current size.
            teksti.transform.localScale=teksti.transform.localScale*0.8f;
        }
    }

    public void showENDCREDITS()
    {
        gameObject.transform.position = new Vector3(Camera.main.transform.position.x,Camera.main.transform.position.y + 0.3f, 0.3f);
        StartCoroutine(waitforpress2());
    }

    IEnumerator waitforpress2()
    {
        SoundScript.instance.MusicOff();
        // The RollBackPositions reference is fetched before the delays and used at the end to call
        // escape.
        var roll = GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>();
        yield return new WaitForSeconds(1.5f);
        showing = true;
        sarjis2.SetActive(true);
        tektsi2.SetActive(true);
        GameObject.Find("Clear").SetActive(false);
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageStart");
        SoundScript.instance.startsounds[0].GetComponent<AudioSource>().Play();
        // Input is not read until 0.85 s after the page appears.
        yield return new WaitForSeconds(0.85f);
        while (showing)
        {
            // A zero-second wait yields about one frame, so Input.anyKey is checked once per
            // frame.
            yield return new WaitForSeconds(0f);
            if (Input.anyKey)
            {
                showing = false;
            }
        }
        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();
        SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");
        yield return new WaitForSeconds(0.85f);
        roll.escape();
        // The sound manager and KeybindingManager objects are destroyed before the load, so
        // TutorialScreen starts without them.
        Destroy(SoundScript.instance.gameObject);
        Destroy(GameObject.Find("KeybindingManager"));
        UnityEngine.SceneManagement.SceneManager.LoadScene("TutorialScreen");
    }

    public void Show()
    {
        showing = true;
        sarjis.enabled = true;
        teksti.SetActive(true);
        StartCoroutine(waitforpress());
    }

    IEnumerator waitforpress()
    {
        // The panel's own AudioSource plays, and the music stops, only in the OldBoss scene.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "OldBoss")
        {
            gameObject.GetComponent<AudioSource>().Play();
            SoundScript.instance.MusicOff();
        }
        while (showing)
        {
            yield return new WaitForSeconds(0f);
            if (Input.anyKey)
            {
                seenalready = true;
                PlayerPrefs.SetInt("startanimation", 1);
                PlayerPrefs.Save();
                SoundScript.instance.endsounds[0].GetComponent<AudioSource>().Play();
                GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().pagepage
                    .GetComponent<SpriteRenderer>().enabled = true;
                PointsScript.instance.collectibleindicator.gameObject.SetActive(false);
                Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageEnd");
                // The panel stays visible during the 0.85 s page-end animation and is hidden only
                // after the player's coroutine starts.
                yield return new WaitForSeconds(0.85f);
                StartCoroutine(GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().vainamoinen());
                sarjis.enabled = false;
                showing = false;
                teksti.SetActive(false);
                // Exits after the first key press even though showing is already false.
                break;
            }
        }
    }
}
