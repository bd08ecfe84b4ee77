/*
 * Turns a grill on and, while it runs, cooks corn, skewer and chicken objects placed in its
 * trigger, each once. Trigger enter and exit set a per-item flag and lock or unlock dragging. The
 * loop started by NYRILLATAAN polls those flags, tints each cooked item, plays sounds and adds
 * points. After cooking, an item's field is set to null, so later trigger events no longer match
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GrillausScripti : MonoBehaviour
{

    public GameObject maissi;
    public GameObject varras;
    public GameObject kana;
    /// <summary>
    /// Set while the matching item is inside the trigger and not yet cooked; read by rillaaja.
    /// </summary>
    public bool kanabool;
    public bool varrasbool;
    public bool maissibool;
    public bool grillausvoima = false;

    /// <summary>
    /// grillausvoima gates the body of the rillaaja loop; enabling the Animator lets the RILLAAMORE
    /// trigger play.
    /// </summary>
    public void NYRILLATAAN() {
        grillausvoima = true;
        StartCoroutine(rillaaja());
        GetComponent<Animator>().enabled = true;
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject == maissi) {
            maissibool = true;
            // Removing DraggableObjects stops the item being dragged while it sits on the grill;
            // exit adds a fresh one back.
            Destroy(maissi.GetComponent<DraggableObjects>());
            maissi.GetComponent<ToolFickle>().StopAllCoroutines();
            maissi.GetComponent<AudioSource>().Play();
            // Opaque white, ColorChanger(1) and ObjectFickles off mark the item as placed; exit
            // switches the outline back with ColorChanger(0).
            maissi.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            maissi.GetComponent<ToolFickle>().canTake = true;
            maissi.GetComponent<Outline>().enabled = true;
            maissi.GetComponent<Outline>().ColorChanger(1);
            maissi.GetComponent<Outline>().ObjectFickles = false;
        }
        if (collision.gameObject == varras) {
            varrasbool = true;
            Destroy(varras.GetComponent<DraggableObjects>());
            varras.GetComponent<ToolFickle>().StopAllCoroutines();
            varras.GetComponent<AudioSource>().Play();
            varras.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            varras.GetComponent<ToolFickle>().canTake = true;
            varras.GetComponent<Outline>().enabled = true;
            varras.GetComponent<Outline>().ColorChanger(1);
            varras.GetComponent<Outline>().ObjectFickles = false;
        }
        if (collision.gameObject == kana) {
            kanabool = true;
            Destroy(kana.GetComponent<DraggableObjects>());
            kana.GetComponent<ToolFickle>().StopAllCoroutines();
            kana.GetComponent<AudioSource>().Play();
            kana.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            kana.GetComponent<ToolFickle>().canTake = true;
            kana.GetComponent<Outline>().enabled = true;
            kana.GetComponent<Outline>().ColorChanger(1);
            kana.GetComponent<Outline>().ObjectFickles = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Only uncooked items still match here, because cooking nulls the field; a cooked item
        // therefore never gets DraggableObjects back.
        if (collision.gameObject == maissi)
        {
            maissibool = false;
            maissi.GetComponent<Outline>().ColorChanger(0);
            maissi.AddComponent<DraggableObjects>();
        }
        if(collision.gameObject == varras)
        {
            varrasbool = false;
            varras.GetComponent<Outline>().ColorChanger(0);
            varras.AddComponent<DraggableObjects>();
        }
        if(collision.gameObject == kana)
        {
            kanabool = false;
            kana.GetComponent<Outline>().ColorChanger(0);
            kana.AddComponent<DraggableObjects>();
        }
    }

    IEnumerator rillaaja() {
        // Each pass waits 0.25 s and then handles corn, skewer and chicken in that order; with all
        // three placed, a pass takes 0.25 + 3 × 0.9 = 2.95 s.
        while(true) {
            if (grillausvoima) {
                yield return new WaitForSeconds(0.25f);
                // The flag is read before the 0.9 s wait, so an item lifted off during it is still
                // tinted and scored.
                if (maissibool) {
                    if (!gameObject.GetComponent<AudioSource>().isPlaying) gameObject.GetComponent<AudioSource>().Play();
                    gameObject.GetComponent<Animator>().SetTrigger("RILLAAMORE");
                    yield return new WaitForSeconds(0.9f);
                    Color32 myColor = new Color32(214, 176, 0, 255);
                    maissi.GetComponent<SpriteRenderer>().color = myColor;
                    // RuokaTappaja is looked up by name on each cook, so an object with that name
                    // and an AudioSource has to be in the scene.
                    GameObject.Find("RuokaTappaja").GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    // Clearing both the flag and the field makes this item score only once.
                    maissibool = false;
                    maissi = null;
                }
                if (varrasbool) {
                    if (!gameObject.GetComponent<AudioSource>().isPlaying) gameObject.GetComponent<AudioSource>().Play();
                    gameObject.GetComponent<Animator>().SetTrigger("RILLAAMORE");
                    yield return new WaitForSeconds(0.9f);
                    Color32 myColor = new Color32(206, 206, 206, 255);
                    varras.GetComponent<SpriteRenderer>().color = myColor;
                    GameObject.Find("RuokaTappaja").GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    varrasbool = false;
                    varras = null;
                }
                if (kanabool) {
                    if (!gameObject.GetComponent<AudioSource>().isPlaying) gameObject.GetComponent<AudioSource>().Play();
                    gameObject.GetComponent<Animator>().SetTrigger("RILLAAMORE");
                    yield return new WaitForSeconds(0.9f);
                    Color32 myColor = new Color32(151, 165, 141, 255);
                    kana.GetComponent<SpriteRenderer>().color = myColor;
                    GameObject.Find("RuokaTappaja").GetComponent<AudioSource>().Play();
                    PointsScript.instance.addPoints();
                    kanabool = false;
                    kana = null;
                }
            }
        }
    }
}
