/*
 * Plays sound effects and music when other scripts call it, using AudioSources set in the
 * Inspector. The crash, pain and soda arrays hold GameObjects, and each one's AudioSource is
 * fetched at play time, usually from a random index. Which pain sound plays depends on
 * PointsScript.instance.hitpoints. The bottle sound branches on age1baby2kid3adult4oldie and may
 * start coroutines that space out clips or find sources by object name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandSounds : MonoBehaviour
{
    public GameObject[] crash;

    public GameObject[] pain;

    public AudioSource skid;

    public AudioSource stretchtheme;

    public AudioSource stretchbacktheme;

    public GameObject[] sodaopen;

    public GameObject[] sodadrink;

    public GameObject[] sodaenjoy;

    public AudioSource fanfare;

    public AudioSource success;

    public int age1baby2kid3adult4oldie = 3;




    public void PlayCrashSound()
    {
        int max = crash.Length;
        // Random.Range with int arguments excludes max, so any index from 0 to Length-1 can be
        // picked.
        crash[Random.Range(0, max)].GetComponent<AudioSource>().Play();
    }

    public void PlayPainSound()
    {
        // At zero hitpoints a random clip from index 1 upward plays, and index 0 is used for every
        // other hit.
        if (PointsScript.instance.hitpoints == 0)
        {
            int max = pain.Length;
            pain[Random.Range(1, max)].GetComponent<AudioSource>().Play();
        }
        else
        {
            pain[0].GetComponent<AudioSource>().Play();
        }
    }

    public void PlaySkidSound()
    {
        skid.Play();
    }

    public void StretchMusicOn()
    {
        stretchtheme.Play();
    }

    public void StretchMusicOff()
    {
        stretchtheme.Stop();
    }

    public void StretchBackMusicOn()
    {
        stretchbacktheme.Play();
    }

    public void StretchBackMusicOff()
    {
        stretchbacktheme.Stop();
    }

    public void PlaySuccessSound()
    {
        success.Play();
    }

    public void PlayBottleOpenSound()
    {
        // The values 0, 42 and 1515 each have their own branch. In default, 1 plays only
        // sodaenjoy[0] and any other value runs the timed bottle sequence.
        switch (age1baby2kid3adult4oldie)
        {
            case 0:
                print("Erikoiscase");
                break;
            case 42:
                StartCoroutine(PlayWineSound());
                break;
            case 1515:
                GameObject.Find("SLURPS").GetComponent<AudioSource>().Play();
                break;
            default:
                if (age1baby2kid3adult4oldie == 1)
                {
                    sodaenjoy[0].GetComponent<AudioSource>().Play();
                }
                else
                {
                    StartCoroutine(PlayBottleSound());
                }

                break;
        }

    }

    public void PlayFanfareSound()
    {
        fanfare.Play();
    }

    IEnumerator PlayBottleSound()
    {

        int max = sodaopen.Length;
        // This is only reached from default, so a value such as 3 plays an opening clip, while 6
        // or more skips to the drink clip.
        if (age1baby2kid3adult4oldie <= 5)
        {
            sodaopen[Random.Range(0, max)].GetComponent<AudioSource>().Play();
        }

        // The drink clip starts 0.3 s after the opening clip and the enjoy clip 1 s after that.
        yield return new WaitForSeconds(.3f);
        max = sodadrink.Length;
        sodadrink[Random.Range(0, max)].GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(1f);
        max = sodaenjoy.Length;
        sodaenjoy[Random.Range(0, max)].GetComponent<AudioSource>().Play();

    }

    IEnumerator PlayWineSound()
    {

        GameObject.Find("WineSound").GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.5f);

        GameObject.Find("PourSound").GetComponent<AudioSource>().Play();


    }


}
