/*
 * Comic reader screen that pages through the sivut objects one at a time. The highest reachable
 * page is set from the saved levelselect progress. Start sets that limit, shows page 0 and updates
 * the buttons. The forward and back handlers hide the current page, move the index, show the new
 * page and update the buttons again. MeeTakas plays a sound and triggers the page-change
 * animation, then loads the Options scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SarjisLuku : MonoBehaviour
{
    /// <summary>
    /// Highest page index the reader may open; it stays 0 when levelselect is below 3, so only the
    /// first page is shown.
    /// </summary>
    private int maksimi;
    public GameObject[] pageSounds;
    public GameObject[] sivut;
    public GameObject takasnappi;
    public GameObject edesnappi;
    private int sivu;

    private void Start()
    {
        // The thresholds rise in order and each later match overwrites the earlier one. For
        // example, levelselect 20 passes 19 but not 22, giving 7. At 45 or more the limit jumps to
        // 22.
        if (PlayerPrefs.GetInt("levelselect") >= 3)
        {
            maksimi = 1;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 6)
        {
            maksimi = 2;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 9)
        {
            maksimi = 3;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 12)
        {
            maksimi = 4;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 15)
        {
            maksimi = 5;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 18)
        {
            maksimi = 6;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 19)
        {
            maksimi = 7;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 22)
        {
            maksimi = 8;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 25)
        {
            maksimi = 9;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 27)
        {
            maksimi = 10;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 29)
        {
            maksimi = 11;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 32)
        {
            maksimi = 12;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 33)
        {
            maksimi = 13;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 36)
        {
            maksimi = 14;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 39)
        {
            maksimi = 15;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 42)
        {
            maksimi = 16;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 44)
        {
            maksimi = 17;
        }

        if (PlayerPrefs.GetInt("levelselect") >= 45)
        {
            maksimi = 22;
        }

        pageSounds[0].GetComponent<AudioSource>().Play();
        // sivu starts at 0, so the first page opens.
        sivut[sivu].SetActive(true);
        tsekkaanappi();
    }

    private void tsekkaanappi()
    {
        if (sivu == 0)
        {
            takasnappi.GetComponent<Button>().interactable = false;
        }
        else
        {
            takasnappi.GetComponent<Button>().interactable = true;
        }

        // Forward is disabled at the limit. Only when the limit is 22 is it also hidden.
        if (sivu == maksimi)
        {
            edesnappi.GetComponent<Button>().interactable = false;
        }
        else
        {
            edesnappi.GetComponent<Button>().interactable = true;
        }

        if (sivu == maksimi && maksimi == 22)
        {
            edesnappi.SetActive(false);
        }
        else
        {
            edesnappi.SetActive(true);
        }
    }

    public void VaihdaSivuaEteen()
    {
        sivut[sivu].SetActive(false);
        // The index stays within the limit only because forward is disabled at maksimi. sivut
        // needs at least maksimi + 1 entries.
        sivu++;
        sivut[sivu].SetActive(true);
        tsekkaanappi();
    }

    public void VaihdaSivuaTaakse()
    {
        sivut[sivu].SetActive(false);
        // The back button is disabled at page 0, which keeps the index from going negative.
        sivu--;
        sivut[sivu].SetActive(true);
        tsekkaanappi();
    }

    public void MeeTakas()
    {
        StartCoroutine(BackToOptions());
    }

    IEnumerator BackToOptions()
    {
        pageSounds[0].GetComponent<AudioSource>().Play();
        Camera.main.GetComponentInChildren<Animator>().SetTrigger("PageChange");
        // The 0.56 s delay lets the PageChange animation play before the scene switches.
        yield return new WaitForSeconds(0.56f);
        SceneManager.LoadScene("Options");
    }
}
