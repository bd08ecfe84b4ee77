using UnityEngine;
using UnityEngine.UI;

public class TutorialNappiPosi : MonoBehaviour {

	/// <summary>
	/// Runs once when the object starts. It reads the saved "Language" setting and, depending on
	/// this object's name, moves it, destroys it or swaps its sprite, so the same script can sit on
	/// several tutorial objects. If no Language was ever saved, GetInt returns 0, so none of the
	/// 2–4 branches match.
	/// </summary>
	void Start () {
		if (PlayerPrefs.GetInt ("Language") == 2 && this.gameObject.name == "kuveL") {
			this.transform.localPosition = new Vector3 (-266, 33.3f, 0);
		} else if (PlayerPrefs.GetInt ("Language") == 3 && this.gameObject.name == "kuveL") {
			this.transform.localPosition = new Vector3 (-266, 33.3f, 0);
		} else if (PlayerPrefs.GetInt ("Language") == 4 && this.gameObject.name == "kuveL") {
			this.transform.localPosition = new Vector3 (-630, 74f, 0);
		}
		
		// Every value except 1 removes this object, including the unset value 0.
		if (PlayerPrefs.GetInt ("Language") != 1 && this.gameObject.name == "kuvetus") {
			Destroy (this.gameObject);
		}
		
		if (PlayerPrefs.GetInt ("Language") == 2 && this.gameObject.name == "kuve") {
			this.transform.localPosition =  new Vector3 (-539, 12f, 0);
		} else if (PlayerPrefs.GetInt ("Language") == 3 && this.gameObject.name == "kuve") {
			this.transform.localPosition = new Vector3 (-539, 12f, 0);
		} else if (PlayerPrefs.GetInt ("Language") == 4 && this.gameObject.name == "kuve") {
			this.transform.localPosition = new Vector3 (-615.4f, 17f, 0);
		}
		
		if (PlayerPrefs.GetInt ("Language") == 2 && this.gameObject.name == "TapKuva") {
			this.gameObject.GetComponent<Image> ().sprite = Resources.Load ("Sprites/Effects/press_any_key_china", typeof(Sprite)) as Sprite;
			// Resizes the Image's rect to the new sprite's pixel size, because the per-language
			// sprites can differ in size.
			this.gameObject.GetComponent<Image> ().SetNativeSize ();
		} else if (PlayerPrefs.GetInt ("Language") == 3 && this.gameObject.name == "TapKuva") {
			this.gameObject.GetComponent<Image> ().sprite = Resources.Load ("Sprites/Effects/press_any_key_traditional", typeof(Sprite)) as Sprite;
			this.gameObject.GetComponent<Image> ().SetNativeSize ();
		} else if (PlayerPrefs.GetInt ("Language") == 4 && this.gameObject.name == "TapKuva") {
			this.gameObject.GetComponent<Image> ().sprite = Resources.Load ("Sprites/Effects/press_any_key_japanese", typeof(Sprite)) as Sprite;
			// Language 4 keeps the current rect size and shrinks the object instead: a localScale
			// of 1 becomes 0.9.
			this.gameObject.transform.localScale = this.gameObject.transform.localScale * 0.9f;
		}
	}
}
