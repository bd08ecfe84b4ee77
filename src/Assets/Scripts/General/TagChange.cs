/*
 * Switches an object between a locked and an active state based on PointsScript points. When
 * points exactly reach neededPoints outside the ChildBoss and YoungBoss scenes, tags change
 * NotYetPullo to Pullo or NotYetKahva to CollusionObject, and the glow and lever outline turn on.
 * When points drop below the target, ChangeBack undoes all three.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TagChange : MonoBehaviour {

    public bool changed;
    public GameObject glow;

    // Use this for initialization
    void Awake () {

	}
	
	void FixedUpdate () {

		// Runs on every physics step, so FinalChange repeats while points stay equal. After the
		// first call the tags are already switched, and later calls only re-enable the outline.
		if (PointsScript.instance.neededPoints == PointsScript.instance.tellPoints())
        {
            if (SceneManager.GetActiveScene().name != "ChildBoss")
            {
                if (SceneManager.GetActiveScene().name != "YoungBoss")
                {
                    FinalChange();
                }
            }
        }
        if (this.gameObject.tag == "Pullo" || this.gameObject.tag == "CollusionObject")
        {
            if (PointsScript.instance.neededPoints > PointsScript.instance.tellPoints())
            {
                ChangeBack();
            }

        }
       

    }

    public void FinalChange()
    {
        // Uses >= rather than ==, so a direct call also works when points exceed the target.
        if (PointsScript.instance.tellPoints() >= PointsScript.instance.neededPoints)
        {
            changed = true;

            if (this.gameObject.tag == "NotYetPullo")
            {
                this.gameObject.tag = "Pullo";
                if (glow)
                {
                    glow.SetActive(true);
                }
            }
            if (this.gameObject.tag == "NotYetKahva")
            {
                this.gameObject.tag = "CollusionObject";
                if (glow)
                {
                    glow.SetActive(true);
                }
            }
            if (this.GetComponent<OpenSomethingScript>())
            { 
                if (this.GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>())
                {
                    this.GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>().enabled = true;
                }
            }
        }
    }

    public void ChangeBack()
    {
        if (this.gameObject.tag == "Pullo")
        {
            this.gameObject.tag = "NotYetPullo";
        }
        if (this.gameObject.tag == "CollusionObject")
        {
            this.gameObject.tag = "NotYetKahva";
        }
        if (glow)
            glow.SetActive(false);

        if (this.GetComponent<OpenSomethingScript>())
        {
            if (this.GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>())
            {
                this.GetComponent<OpenSomethingScript>().vipu.GetComponent<Outline>().enabled = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D kolo)
    {

        if (kolo.gameObject.tag == "KillsEverything")
        {
            // While an object named Karkupaikka exists in the scene, touching a KillsEverything
            // trigger does not start the death coroutine.
            if (!GameObject.Find("Karkupaikka"))
            {
                StartCoroutine(PointsScript.instance.SmoothieWaitAndDie());
            }

        }

    }
}
