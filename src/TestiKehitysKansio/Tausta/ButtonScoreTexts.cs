/*
 * Fills in one score label on a level-select button from saved results, once, when the object
 * starts. The object's own name picks both the level and the kind of value: names starting
 * "Pituus" show a distance with a unit suffix, and names starting "Kuolemat" show a count. Start
 * first decides whether remote data counts (the logged flag), then picks the unit suffix from the
 * saved language and parses the level number from the name. Next it copies the matching
 * PlayerPrefs value into the sibling Text component if the level is unlocked. Last, for logged-in
 * distance labels, it overwrites that text with an entry from ScoreStore.MyInfo on the object
 * tagged "PicStorage".
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Must sit on a GameObject that also has a UI Text component and whose name holds the level
/// digits, because Start reads gameObject.name and writes through GetComponent&lt;Text&gt;().
/// </summary>
public class ButtonScoreTexts : MonoBehaviour
{
	/// <summary>
	/// Unit suffix placed after a space in distance labels. Only Language values 1, 2 and 4 assign
	/// it (all to "m"); for any other value it stays null, and C# string concatenation treats null
	/// as empty, so the label ends in a bare trailing space.
	/// </summary>
	string metrit;
	Font fontti;
	/// <summary>
	/// Set once at the top of Start and read only by the final override, so that override sees the
	/// login state as it was when this object started.
	/// </summary>
	bool logged;

    /// <summary>
    /// Runs once per object. The order matters: logged and metrit must be set before any label text
    /// is built, and lvl must be parsed before the unlock test that gates every write.
    /// </summary>
    void Start()
    {
		// When Login.FB.IsLoggedIn is true, the && chain stops here and the ScoreStore lookup
		// below is never made.
		if (Login.FB.IsLoggedIn) 
		{
			logged = true;

		} else if (GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>().MyInfo.Length > 0)
		{
			// Reached only when the first test failed: a non-empty MyInfo array also counts as
			// logged in, so stored remote entries still override local values. If no object
			// carries the "PicStorage" tag, FindGameObjectWithTag yields null and the chained
			// GetComponent call throws, ending Start before any text is written.
			logged = true;
		} else {
			logged = false;
		}

		// PlayerPrefs.GetInt returns 0 for a missing "Language" key, which matches none of these
		// branches and leaves metrit null.
		if (PlayerPrefs.GetInt("Language") == 1)
		{
			metrit = "m"; 
		}
		else if (PlayerPrefs.GetInt("Language") == 2)
		{
			metrit = "m"; 
		}
		else if (PlayerPrefs.GetInt("Language") == 4)
		{
			metrit = "m"; 
		}

		// The level number comes from the object's name, not from a serialized field, so renaming
		// the object in the scene changes which level it reports.
		string inputString = gameObject.name;
		// Strips every non-digit character: "Pituus12" gives "12", "Kuolemat3" gives "3". A
		// duplicated object named "Pituus1 (1)" gives "11" and shows level 11's unlock state while
		// still matching no exact name below.
		string outputName = System.Text.RegularExpressions.Regex.Replace(inputString, @"\D", "");
		// int.Parse throws a FormatException when the name holds no digit at all (empty string),
		// so each object using this script needs a number in its name.
		int lvl = int.Parse(outputName);

		// Unlock gate: only levels up to the saved "levelselect" value get their text changed.
		// With "levelselect" at 5, the object "Pituus6" keeps whatever text the scene gave it.
		// This block closes after the level 45 pair, so every write below is inside it despite the
		// indentation.
		if (lvl <= PlayerPrefs.GetInt("levelselect")) {
			

			// Each level has one distance block and one deaths block. Every block compares the
			// full object name exactly, so at most one block in the whole run can match a given
			// object. A stored distance of 0, which is also what GetFloat returns for a missing
			// key, means no result yet, and the scene text is left unchanged.
			if (gameObject.name == "Pituus1" && PlayerPrefs.GetFloat ("Baby1stretch") != 0) {
				// Distances of 9999 or more are not written, and the label keeps its scene text.
				if (PlayerPrefs.GetFloat ("Baby1stretch") < 9999) {
					// "F2" gives two decimals in the current culture's format: a stored 3.5 with
					// metrit "m" becomes "3.50 m".
					gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Baby1stretch").ToString ("F2") + " "+ metrit;
				}
			}
			// The deaths label is gated on the same level's stretch key, not its deaths key. A
			// level with a recorded distance but no deaths key shows "0", because GetInt returns 0
			// when the key is missing.
			if (gameObject.name == "Kuolemat1" && PlayerPrefs.GetFloat ("Baby1stretch") != 0) {
				// Counts of 999 or more are not written. Below that, the count is shown as a plain
				// integer, for example 17 becomes "17".
				if (PlayerPrefs.GetInt ("Baby1deaths") < 999) {
					gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Baby1deaths").ToString ();
				}
			}


		// Level 2 repeats the same pattern with the "Baby2" keys. Every pair below differs only in
		// the name suffix and the key prefix, so adding a level means adding a pair with both keys
		// spelled exactly as the save code writes them.
		if (gameObject.name == "Pituus2" && PlayerPrefs.GetFloat ("Baby2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Baby2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Baby2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat2" && PlayerPrefs.GetFloat ("Baby2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Baby2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Baby2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus3" && PlayerPrefs.GetFloat ("Baby3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Baby3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Baby3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat3" && PlayerPrefs.GetFloat ("Baby3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Baby3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Baby3deaths").ToString ();
			}
		}


		// Name numbers map to key prefixes in fixed runs of three: 1–3 Baby, 4–6 Olohuone, 7–9
		// Rattaissa. The numbering, not the key text, decides which button shows which level.
		if (gameObject.name == "Pituus4" && PlayerPrefs.GetFloat ("Olohuone1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Olohuone1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Olohuone1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat4" && PlayerPrefs.GetFloat ("Olohuone1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Olohuone1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Olohuone1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus5" && PlayerPrefs.GetFloat ("Olohuone2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Olohuone2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Olohuone2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat5" && PlayerPrefs.GetFloat ("Olohuone2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Olohuone2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Olohuone2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus6" && PlayerPrefs.GetFloat ("Olohuone3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Olohuone3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Olohuone3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat6" && PlayerPrefs.GetFloat ("Olohuone3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Olohuone3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Olohuone3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus7" && PlayerPrefs.GetFloat ("Rattaissa1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Rattaissa1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Rattaissa1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat7" && PlayerPrefs.GetFloat ("Rattaissa1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Rattaissa1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Rattaissa1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus8" && PlayerPrefs.GetFloat ("Rattaissa2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Rattaissa2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Rattaissa2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat8" && PlayerPrefs.GetFloat ("Rattaissa2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Rattaissa2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Rattaissa2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus9" && PlayerPrefs.GetFloat ("Rattaissa3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Rattaissa3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Rattaissa3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat9" && PlayerPrefs.GetFloat ("Rattaissa3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Rattaissa3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Rattaissa3deaths").ToString ();
			}
		}


		// Level 10 uses the prefix "Mummola1Part1", and levels 11 and 12 use single prefixes
		// ("AtticChild", "MummolaNavetta") rather than a numbered run of three.
		if (gameObject.name == "Pituus10" && PlayerPrefs.GetFloat ("Mummola1Part1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Mummola1Part1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Mummola1Part1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat10" && PlayerPrefs.GetFloat ("Mummola1Part1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Mummola1Part1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Mummola1Part1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus11" && PlayerPrefs.GetFloat ("AtticChildstretch") != 0) {
			if (PlayerPrefs.GetFloat ("AtticChildstretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("AtticChildstretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat11" && PlayerPrefs.GetFloat ("AtticChildstretch") != 0) {
			if (PlayerPrefs.GetInt ("AtticChilddeaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("AtticChilddeaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus12" && PlayerPrefs.GetFloat ("MummolaNavettastretch") != 0) {
			if (PlayerPrefs.GetFloat ("MummolaNavettastretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("MummolaNavettastretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat12" && PlayerPrefs.GetFloat ("MummolaNavettastretch") != 0) {
			if (PlayerPrefs.GetInt ("MummolaNavettadeaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("MummolaNavettadeaths").ToString ();
			}
		}


		// Levels 13–15 are Huvipuisto, 16–18 Treehouse and 19 ChildBoss. The key is always the
		// prefix followed directly by "stretch" or "deaths" with no separator.
		if (gameObject.name == "Pituus13" && PlayerPrefs.GetFloat ("Huvipuisto1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Huvipuisto1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Huvipuisto1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat13" && PlayerPrefs.GetFloat ("Huvipuisto1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Huvipuisto1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Huvipuisto1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus14" && PlayerPrefs.GetFloat ("Huvipuisto2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Huvipuisto2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Huvipuisto2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat14" && PlayerPrefs.GetFloat ("Huvipuisto2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Huvipuisto2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Huvipuisto2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus15" && PlayerPrefs.GetFloat ("Huvipuisto3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Huvipuisto3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Huvipuisto3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat15" && PlayerPrefs.GetFloat ("Huvipuisto3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Huvipuisto3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Huvipuisto3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus16" && PlayerPrefs.GetFloat ("Treehouse1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Treehouse1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Treehouse1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat16" && PlayerPrefs.GetFloat ("Treehouse1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Treehouse1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Treehouse1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus17" && PlayerPrefs.GetFloat ("Treehouse2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Treehouse2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Treehouse2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat17" && PlayerPrefs.GetFloat ("Treehouse2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Treehouse2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Treehouse2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus18" && PlayerPrefs.GetFloat ("Treehouse3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Treehouse3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Treehouse3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat18" && PlayerPrefs.GetFloat ("Treehouse3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Treehouse3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Treehouse3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus19" && PlayerPrefs.GetFloat ("ChildBossstretch") != 0) {
			if (PlayerPrefs.GetFloat ("ChildBossstretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("ChildBossstretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat19" && PlayerPrefs.GetFloat ("ChildBossstretch") != 0) {
			if (PlayerPrefs.GetInt ("ChildBossdeaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("ChildBossdeaths").ToString ();
			}
		}


		// Levels 20–22 are School, 23–25 Bicycle, 26–27 Cinema, 28–29 Sewer, 30–32 Party and 33
		// YoungBoss, so level numbers and key numbers drift apart, for example level 28 reads
		// "Sewer1stretch".
		if (gameObject.name == "Pituus20" && PlayerPrefs.GetFloat ("School1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("School1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("School1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat20" && PlayerPrefs.GetFloat ("School1stretch") != 0) {
			if (PlayerPrefs.GetInt ("School1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("School1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus21" && PlayerPrefs.GetFloat ("School2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("School2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("School2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat21" && PlayerPrefs.GetFloat ("School2stretch") != 0) {
			if (PlayerPrefs.GetInt ("School2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("School2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus22" && PlayerPrefs.GetFloat ("School3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("School3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("School3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat22" && PlayerPrefs.GetFloat ("School3stretch") != 0) {
			if (PlayerPrefs.GetInt ("School3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("School3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus23" && PlayerPrefs.GetFloat ("Bicycle1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Bicycle1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Bicycle1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat23" && PlayerPrefs.GetFloat ("Bicycle1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Bicycle1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Bicycle1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus24" && PlayerPrefs.GetFloat ("Bicycle2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Bicycle2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Bicycle2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat24" && PlayerPrefs.GetFloat ("Bicycle2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Bicycle2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Bicycle2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus25" && PlayerPrefs.GetFloat ("Bicycle3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Bicycle3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Bicycle3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat25" && PlayerPrefs.GetFloat ("Bicycle3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Bicycle3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Bicycle3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus26" && PlayerPrefs.GetFloat ("Cinema1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Cinema1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Cinema1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat26" && PlayerPrefs.GetFloat ("Cinema1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Cinema1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Cinema1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus27" && PlayerPrefs.GetFloat ("Cinema2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Cinema2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Cinema2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat27" && PlayerPrefs.GetFloat ("Cinema2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Cinema2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Cinema2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus28" && PlayerPrefs.GetFloat ("Sewer1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Sewer1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Sewer1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat28" && PlayerPrefs.GetFloat ("Sewer1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Sewer1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Sewer1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus29" && PlayerPrefs.GetFloat ("Sewer2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Sewer2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Sewer2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat29" && PlayerPrefs.GetFloat ("Sewer2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Sewer2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Sewer2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus30" && PlayerPrefs.GetFloat ("Party1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Party1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Party1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat30" && PlayerPrefs.GetFloat ("Party1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Party1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Party1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus31" && PlayerPrefs.GetFloat ("Party2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Party2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Party2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat31" && PlayerPrefs.GetFloat ("Party2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Party2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Party2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus32" && PlayerPrefs.GetFloat ("Party3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Party3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Party3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat32" && PlayerPrefs.GetFloat ("Party3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Party3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Party3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus33" && PlayerPrefs.GetFloat ("YoungBossstretch") != 0) {
			if (PlayerPrefs.GetFloat ("YoungBossstretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("YoungBossstretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat33" && PlayerPrefs.GetFloat ("YoungBossstretch") != 0) {
			if (PlayerPrefs.GetInt ("YoungBossdeaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("YoungBossdeaths").ToString ();
			}
		}


		// Levels 34–36 are Work, 37–39 Holidays, 40–42 Dementia, 43–44 Eldercare and 45 OldBoss.
		if (gameObject.name == "Pituus34" && PlayerPrefs.GetFloat ("Work1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Work1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Work1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat34" && PlayerPrefs.GetFloat ("Work1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Work1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Work1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus35" && PlayerPrefs.GetFloat ("Work2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Work2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Work2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat35" && PlayerPrefs.GetFloat ("Work2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Work2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Work2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus36" && PlayerPrefs.GetFloat ("Work3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Work3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Work3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat36" && PlayerPrefs.GetFloat ("Work3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Work3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Work3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus37" && PlayerPrefs.GetFloat ("Holidays1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Holidays1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Holidays1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat37" && PlayerPrefs.GetFloat ("Holidays1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Holidays1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Holidays1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus38" && PlayerPrefs.GetFloat ("Holidays2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Holidays2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Holidays2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat38" && PlayerPrefs.GetFloat ("Holidays2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Holidays2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Holidays2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus39" && PlayerPrefs.GetFloat ("Holidays3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Holidays3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Holidays3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat39" && PlayerPrefs.GetFloat ("Holidays3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Holidays3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Holidays3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus40" && PlayerPrefs.GetFloat ("Dementia1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Dementia1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Dementia1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat40" && PlayerPrefs.GetFloat ("Dementia1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Dementia1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Dementia1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus41" && PlayerPrefs.GetFloat ("Dementia2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Dementia2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Dementia2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat41" && PlayerPrefs.GetFloat ("Dementia2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Dementia2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Dementia2deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus42" && PlayerPrefs.GetFloat ("Dementia3stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Dementia3stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Dementia3stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat42" && PlayerPrefs.GetFloat ("Dementia3stretch") != 0) {
			if (PlayerPrefs.GetInt ("Dementia3deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Dementia3deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus43" && PlayerPrefs.GetFloat ("Eldercare1stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Eldercare1stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Eldercare1stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat43" && PlayerPrefs.GetFloat ("Eldercare1stretch") != 0) {
			if (PlayerPrefs.GetInt ("Eldercare1deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Eldercare1deaths").ToString ();
			}
		}


		if (gameObject.name == "Pituus44" && PlayerPrefs.GetFloat ("Eldercare2stretch") != 0) {
			if (PlayerPrefs.GetFloat ("Eldercare2stretch") < 9999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetFloat ("Eldercare2stretch").ToString ("F2") + " "+ metrit;
			}
		}
		if (gameObject.name == "Kuolemat44" && PlayerPrefs.GetFloat ("Eldercare2stretch") != 0) {
			if (PlayerPrefs.GetInt ("Eldercare2deaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("Eldercare2deaths").ToString ();
			}
		}


		// Level 45 is the only block that scales before formatting. The stored value is multiplied
		// by 100, so a saved 0.5 shows as "50.00 m". The 9999 limit is checked on the unscaled
		// value, so a stored 500 still passes and shows "50000.00 m".
		if (gameObject.name == "Pituus45" && PlayerPrefs.GetFloat ("OldBossstretch") != 0) {
			if (PlayerPrefs.GetFloat ("OldBossstretch") < 9999) {
				gameObject.GetComponent<Text> ().text = (PlayerPrefs.GetFloat ("OldBossstretch")*100).ToString ("F2") + " "+ metrit;
			}
		}
		// Same rule as the other deaths labels: it is written only when "OldBossstretch" is
		// non-zero, and the count must be below 999.
		if (gameObject.name == "Kuolemat45" && PlayerPrefs.GetFloat ("OldBossstretch") != 0) {
			if (PlayerPrefs.GetInt ("OldBossdeaths") < 999) {
				gameObject.GetComponent<Text> ().text = PlayerPrefs.GetInt ("OldBossdeaths").ToString ();
			}
		}

		}
			
		// Runs after all local writes, so for a logged-in, unlocked distance label it replaces
		// whatever the PlayerPrefs blocks put there. Contains is a substring test, unlike the
		// exact matches above, so any unlocked name holding "Pituus" qualifies. Deaths labels are
		// never overridden.
		if (lvl <= PlayerPrefs.GetInt("levelselect") && gameObject.name.Contains("Pituus") && logged) 
		{
			// Level n reads MyInfo[n + 2], so level 1 reads index 3 and level 45 reads index 47.
			// The array must hold at least lvl + 3 entries, or the index throws. The entry is
			// joined to the suffix as it is, with no "F2" formatting, no 9999 limit and no zero
			// check.
			gameObject.GetComponent<Text> ().text = GameObject.FindGameObjectWithTag("PicStorage").GetComponent<ScoreStore>().MyInfo[lvl+2] + " "+ metrit;
		}
    }
}
