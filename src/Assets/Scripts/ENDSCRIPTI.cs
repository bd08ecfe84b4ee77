/*
 * endthis starts a coroutine that plays the end of a level. It fades in STRAIP while lowering the
 * music and Cloth volumes, then tears down the stage and scoring. After that it saves the death
 * count and any new best stretch, stops the ballero and player, and waits for
 * HandCollide.canIContinue. Finally it loads the next scene by build index. It relies on
 * SoundScript and PointsScript instances and on objects found by name or tag existing at each
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ENDSCRIPTI : MonoBehaviour {

    public SpriteRenderer STRAIP;
    public float venytys;
    /// <summary>
    /// Makes the teardown inside the fade loop run only on the first pass below 0.7.
    /// </summary>
    private bool palle = true;

	private void Start ()
    {
        
    }

    public void endthis()
    {
        StartCoroutine(nyloppuu());
    }

    IEnumerator nyloppuu()
    {
       

        AudioSource cloth = GameObject.Find("Cloth").GetComponent<AudioSource>();
        // Fade counter that starts at 1 and drops 0.011 every 0.08 s. It passes below 0.7 on about
        // the 28th pass, and the loop ends below -0.2 after about 110 passes, roughly 8.8 s.
        float yy = 1;
        for (;;)
        {
            yield return new WaitForSeconds(0.08f);
            SoundScript.instance.gamemusic.volume = SoundScript.instance.gamemusic.volume - 0.01f;
            // The cloth sound follows the music volume, kept 0.005 below it.
            cloth.volume = SoundScript.instance.gamemusic.volume - 0.005f;
            STRAIP.color = new Color(1, 1, 1, STRAIP.color.a + 0.011f);
            yy -= 0.011f;
            if (yy < 0.7f) {
                GameObject.Find("Test_stage2_frames").GetComponent<PolygonCollider2D>().enabled = false;
                if (palle) {
                    Destroy(GameObject.Find("HarakanTappaja"));
                    palle = false;
                    GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().laskepisteita = false;
                    PointsScript.instance.HideButScoret();
                    if (Login.FB.IsLoggedIn) PointsScript.instance.TakeShot();
                }
            }

            if (yy < -0.2f) break;

        }

        Time.timeScale = 1f;
        PointsScript.instance.timetime = 1f;
        PointsScript.instance.HideButtons();
        PlayerPrefs.SetInt("levelselect", 45);
        PlayerPrefs.Save();
        STRAIP.color = new Color(1, 1, 1, 1);
        // The level's death count replaces the stored per-scene count only when it is smaller.
        if (PlayerPrefs.GetInt("Leveldeaths") < PlayerPrefs.GetInt(SceneManager.GetActiveScene().name + "deaths")) {
            print("Died a total of " + PlayerPrefs.GetInt("Leveldeaths") + " times!");
            PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "deaths", PlayerPrefs.GetInt("Leveldeaths"));
            PlayerPrefs.Save();
        }
        if (!Login.FB.IsLoggedIn)
        {
            GameObject score = GameObject.FindGameObjectWithTag("PicStorage");
            // The score slot is the build index minus 11, so build index 12 reads MyInfo[1]. The
            // stored text is parsed back to a number.
            float f = float.Parse(score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]);

            // A stored 0 counts as no record. Otherwise the stretch divided by 100 must be smaller
            // to become the new best, and it is saved with at most two decimals, so 3.456 becomes
            // "3.46".
            if (f == 0 || GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100 < f) {
                venytys = GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100;
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().VoittoKotiin = true;
                score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] = venytys.ToString("#.##");
            }
        } else if(Login.FB.IsLoggedIn){
            GameObject score = GameObject.FindGameObjectWithTag("PicStorage");
            float f = float.Parse(score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11]);

            if (f == 0 || GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100 < f) {
                venytys = GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat / 100;
                GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().VoittoKotiin = true;
                score.GetComponent<ScoreStore>().MyInfo[SceneManager.GetActiveScene().buildIndex - 11] = venytys.ToString("#.##");
            }
        }
        yield return new WaitForEndOfFrame();

        if (!Login.FB.IsLoggedIn) GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().GetEndingData();

        yield return new WaitForSeconds(0.5f);
        GameObject.FindGameObjectWithTag("HeavyBallero").GetComponent<HarakanLiikuttaja>().speed = 0;

        GameObject.FindGameObjectWithTag("Player").GetComponent<MovementScript>().SetVelocityZero();

        // Polls on each later frame until HandCollide allows the sequence to continue.
        while (!GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().canIContinue) {
            yield return new WaitForSeconds(0f);
        }
        GameObject.Find("ScoreBoard").GetComponent<Animator>().SetTrigger("dissaus");
        yield return new WaitForSeconds(1);

        GameObject.Find("Canvas").GetComponent<Canvas>().sortingOrder = -1;

        PointsScript.instance.collectibleindicator.gameObject.SetActive(false);

        Destroy(SoundScript.instance.gameObject);

        yield return new WaitForSeconds(2);

        PlayerPrefs.SetInt("startanimation", 1);
        PlayerPrefs.Save();
        // In Unity, LoadScene finishes on the next frame, so the current Player can still be found
        // for escape() below.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().escape();
    }

}
