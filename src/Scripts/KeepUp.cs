using UnityEngine;

public class KeepUp : MonoBehaviour {

    Quaternion alkukierto;
	// Use this for initialization
	void Start () {
        alkukierto = transform.rotation;
	}
    float laskuri;
	// Update is called once per frame
	void Update () {
		// Objects tagged tahtain spin 0.4 degrees per frame; any other object is reset to its
		// start rotation every frame.
		if(gameObject.tag == "tahtain")
        {
            laskuri = laskuri + 0.4f;
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, laskuri);
        }
        else
        {
            transform.rotation = alkukierto;
        }
	}
}
