/*
 * Fills end-of-level text fields with the distance from the Player's RollBackPositions and the
 * saved Leveldeaths count, picking font and unit suffix from the saved Language.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeEndTexts : MonoBehaviour {
	public Text teksti;
	public Text tekstikaksi;
	public string metrit;
	Font fontti;

	public void maketexts(){
		// Only Language values 1, 2 and 4 change font and suffix; any other value keeps the
		// Inspector's metrit and current font.
		if (PlayerPrefs.GetInt ("Language") == 1) {
			metrit = "M";
			fontti = Resources.Load ("Efont") as Font;
			teksti.font = fontti;
		}else if (PlayerPrefs.GetInt ("Language") == 2) {
			fontti = Resources.Load ("Efont") as Font;
			teksti.font = fontti;
			metrit = "米";
			teksti.alignByGeometry = true;
		} else if (PlayerPrefs.GetInt ("Language") == 4) {
			fontti = Resources.Load ("Jfont") as Font;
			teksti.font = fontti;
			metrit = "";
			teksti.alignByGeometry = true;
		} 
		if (gameObject.name == "Clear") {
			teksti.lineSpacing = 1.25f;
			// Dividing by 100 and formatting with #.## turns 1250 into 12.5, while zero formats as
			// an empty string.
			teksti.text = (GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().venypituusfloat / 100).ToString ("#.##") + " " + metrit + " \n \n" + PlayerPrefs.GetInt ("Leveldeaths");

		} else {
			teksti.text = (GameObject.FindGameObjectWithTag ("Player").GetComponent<RollBackPositions> ().venypituusfloat / 100).ToString ("#.##") + " " + metrit;
			tekstikaksi.text = PlayerPrefs.GetInt ("Leveldeaths").ToString();
		}
	}
}
