/*
 * Each movestuff call slides every still-assigned target 0.6 units to the left. Call n clears the
 * nth target after moving it, so next0 moves once, next1 twice and next2 three times. The third
 * call renames "vipuimportant" to "vipuused".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImportantVipuScript : MonoBehaviour {

    public GameObject next0;
    public GameObject next1;
    public GameObject next2;
    public GameObject hajota;
    int laskuri;

    public void movestuff()
    {
        laskuri ++;

        if(next0 != null)
        {
            StartCoroutine(movethese(next0));
            if(laskuri==1)
            {
                next0 = null;
            }
        }

        if (next1 != null)
        {
            StartCoroutine(movethese(next1));
            if (laskuri == 2)
            {
                next1 = null;
            }
        }

        if (next2 != null)
        {
            StartCoroutine(movethese(next2));
            if (laskuri == 3)
            {
                next2 = null;
                GameObject.Find("vipuimportant").name = "vipuused";
            }
        }
        print(laskuri);
    }

    /// <summary>
    /// One step at each frame end, 30 × 0.02 = 0.6 units along the object's local left.
    /// </summary>
    IEnumerator movethese(GameObject movetettava)
    {
        int i = 0;
        while (i < 30)
        {
            yield return new WaitForEndOfFrame();
            movetettava.transform.Translate(Vector3.left * 0.02f);
            i++;
        }
    }

}
