/*
 * Lets the player's hand pick up objects through 2D trigger contacts. OnTriggerEnter2D picks one
 * branch: a "Pullo" touching the Player starts a victory sequence, an "ObjectHand" contact freezes
 * the body and turns off wall deaths, and a "Player" contact hands off to DoTheGrabbins.
 * DoTheGrabbins puts this object, or a spawned copy, into HandCollide.GrabThisObject and plays the
 * grab feedback. OnTriggerExit2D releases the grab and unfreezes the object. The collision
 * callbacks restore the outline and play drop sounds, and OnTriggerStay2D drops some objects
 * inside a "WebZone". The playeri collider links these callbacks.
 */
using UnityEngine;
using System.Collections;

public class DraggableObjects : MonoBehaviour {
	/// <summary>
	/// While true, a grab leaves the rigidbody unfrozen. A collision with anything other than the
	/// Player plays a drop sound, and drophelpwait then clears the flag at the end of the frame.
	/// </summary>
	public bool drophelp = false;
	/// <summary>
	/// Holds the hand's collider from the ObjectHand branch. It stays null until that branch runs,
	/// or if the hand's collider is not a PolygonCollider2D.
	/// </summary>
	PolygonCollider2D playeri;
	/// <summary>
	/// Both shine counters start at 1 and drop 0.05 each frame together. When shinehelper reaches
	/// -5, after about 120 frames, both return to 1. The shader value therefore sweeps from 1 down
	/// to about -5 and repeats.
	/// </summary>
	float shineloca = 1;
	float shinehelper = 1;

	void Update(){
		// A TickingBomb has its place in the hand's GrabThisObject cleared every frame, so it
		// never stays held.
		if (gameObject.tag == "TickingBomb") {
			playeri.gameObject.GetComponentInParent<HandCollide>().GrabThisObject = null;
		}
		// The shine animation runs only when the material exposes _ShineLocation.
		if (GetComponent<Renderer>() && GetComponent<Renderer>().material.HasProperty("_ShineLocation"))
        {
            shineloca -= 0.05f;
            shinehelper -= 0.05f;
			GetComponent<Renderer>().material.SetFloat("_ShineLocation",shineloca);
			if (shinehelper <= -5) {
				shineloca = 1;
				shinehelper = 1;
			}
		}
	}
	public void OnTriggerEnter2D(Collider2D other){
		// A TickingBomb ignores every trigger entry. For other objects, the first matching branch
		// wins.
		if (this.gameObject.tag != "TickingBomb"){
            // Victory pickup: a Pullo touching the Player when no rollback is under way. Hiding
            // the score, taking the shot, destroying the named scene object and playing the grab
            // animations all happen here, before the body is frozen.
            if (gameObject.tag == "Pullo" && other.gameObject.tag == "Player" && !other.gameObject.GetComponent<RollBackPositions>().rollingback)
            {
				PointsScript.instance.HideButScoret ();
				PointsScript.instance.TakeShot ();
				Destroy (GameObject.Find ("HarakanTappaja"));
				other.gameObject.GetComponent <HandCollide>().animaattori.SetInteger ("Grab", 1);
			other.gameObject.GetComponent <HandCollide> ().thumb.GetComponent<Animator> ().SetInteger ("Grab", 1);
            gameObject.GetComponent <Rigidbody2D> ().velocity = Vector3.zero;
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			if (gameObject.GetComponent<Outline> ()) {
				gameObject.GetComponent<Outline> ().enabled = false;
			}
            PointsScript.instance.IndicatorErase();
            // The fanfare plays from a scene object named ComingOfAgeFanfare if one exists.
            // Otherwise it falls back to the sound holder on RollBackPositions.
            if (GameObject.Find("ComingOfAgeFanfare"))
            {
                GameObject.Find("ComingOfAgeFanfare").GetComponent<AudioSource>().Play();
            }
            else
            {
                other.GetComponent<RollBackPositions>().sounds.PlayFanfareSound();
            }
            other.gameObject.GetComponent<HandCollide>().DontDieFromWalls();
            // GrabThisObject is set before the grabber takes hold and before the victory rollback
            // starts.
            other.gameObject.GetComponent<HandCollide>().GrabThisObject = gameObject;
            other.gameObject.GetComponent<HandCollide>().rollbackpositions.grabber.GrabMeTightGoodSir(gameObject);
                other.gameObject.GetComponent <HandCollide> ().StartVictoryRollBack ();
}else if(other.gameObject.tag == "ObjectHand" && this.gameObject.tag != "TickingBomb" &&  gameObject.tag != "NotYetPullo" && gameObject.tag != "NotYetKahva" && !other.gameObject.GetComponentInParent<RollBackPositions>().rollingback && !other.gameObject.GetComponentInParent<RollBackPositions>().deathrollingback){
					playeri = other as PolygonCollider2D;
					// With a ToolFickle, freezing happens only when canTake is true. Without one,
					// it always happens. In both cases drophelp can suppress the freeze.
					if (gameObject.GetComponent<ToolFickle> ()) {
						if (gameObject.GetComponent<ToolFickle> ().canTake) {
						playeri.gameObject.GetComponentInParent<HandCollide> ().DontDieFromWalls ();
						if (drophelp == false) {
							gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
							gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
							gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
						}
						}
					} else {
					playeri.gameObject.GetComponentInParent<HandCollide> ().DontDieFromWalls ();
					if (drophelp == false) {
						gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
						gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
						gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
					}
					}
		}else if (other.gameObject.tag == "Player" && gameObject.tag != "NotYetPullo" && gameObject.tag != "TickingBomb" && gameObject.tag != "NotYetKahva" && !other.gameObject.GetComponent <RollBackPositions>().rollingback) {
					// Before grabbing in the Party3 scene, the object named TuhoutuuHelposti has
					// achibool on its SplatOnFall cleared.
					if (gameObject.name == "TuhoutuuHelposti") {
						if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name == "Party3") {
							this.gameObject.GetComponent<SplatOnFall>().achibool = false;
						}
					}
                DoTheGrabbins(other);
            }
        }
	}

		/// <summary>
		/// Besides the Player branch, this public method can be called directly. It re-checks real
		/// collider contact, the tags and both rollback flags, including deathrollingback, so it
		/// only grabs on a live touch.
		/// </summary>
		public void DoTheGrabbins(Collider2D other){
            if (gameObject.GetComponent<Kiikkustuolissa>())
            {
                gameObject.GetComponent<Kiikkustuolissa>().starttaile();
            }
            if (gameObject.GetComponent<Collider2D> ().IsTouching (other.GetComponent<Collider2D> ()) && other.gameObject.tag == "Player" && gameObject.tag != "NotYetPullo" && gameObject.tag != "TickingBomb" && gameObject.tag != "NotYetKahva" && !other.GetComponent <RollBackPositions>().rollingback && !other.GetComponent <RollBackPositions>().deathrollingback) {
			// tee() runs for any ToolFickle object with TeePalloistaPalloja, before canTake is
			// checked, even when the object can't be taken.
			if (gameObject.GetComponent <ToolFickle> ()) {
					if (gameObject.GetComponent<TeePalloistaPalloja> ()) {
						gameObject.GetComponent<TeePalloistaPalloja> ().tee ();
					}
					if (gameObject.GetComponent <ToolFickle> ().canTake) {
					gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
					gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
					// Only an empty hand takes something. The feedback below runs only in that
					// case.
					if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject == null) {
						if (drophelp == false) {
							gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
							gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
							gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
						}
						// With fridge1hatch2null3 at 55, the hand gets a new copy of the scene
						// object named GEEZE rather than this object. The copy's sprite is hidden
						// and its Outline removed, along with its first child if that child's name
						// contains "Outline".
						if (gameObject.GetComponent <OpenSomethingScript> () && gameObject.GetComponent<OpenSomethingScript> ().fridge1hatch2null3 == 55) {
							GameObject New1 = Instantiate (GameObject.Find ("GEEZE"));
							other.gameObject.GetComponent<HandCollide> ().GrabThisObject = New1;
							if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <SpriteRenderer> ()) {
								other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <SpriteRenderer> ().enabled = false;
							}
							if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ()) {
								other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ().enabled = false;
								Destroy (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ());
								if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.transform.GetChild (0).gameObject.name.Contains ("Outline")) {
									Destroy (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.transform.GetChild (0).gameObject);
								}
							}
						} else if (gameObject.GetComponent <OpenSomethingScript> () && gameObject.GetComponent<OpenSomethingScript> ().fridge1hatch2null3 != 3) {
							GameObject NewGobr = Instantiate (gameObject);
							other.gameObject.GetComponent<HandCollide> ().GrabThisObject = NewGobr;
							if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <SpriteRenderer> ()) {
								other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <SpriteRenderer> ().enabled = false;
							}
							if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ()) {
								other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ().enabled = false;
								Destroy (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ());
								if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.transform.GetChild (0).gameObject.name.Contains ("Outline")) {
									Destroy (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.transform.GetChild (0).gameObject);
								}
							}
							if (GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Mummola1Part1"
							    && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Party3"
							    && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Holidays3"
							    && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Eldercare1") {
								Destroy (NewGobr, 2.5f);
							}
						} else if (gameObject.GetComponent <OpenSomethingScript> () && gameObject.GetComponent<OpenSomethingScript> ().fridge1hatch2null3 == 3 && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene == "Treehouse2") {
							GameObject NewGr = Instantiate (gameObject);
							other.gameObject.GetComponent<HandCollide> ().GrabThisObject = NewGr;
							if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <SpriteRenderer> ()) {
								other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <SpriteRenderer> ().enabled = false;
							}
							if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ()) {
								other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ().enabled = false;
								Destroy (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.GetComponent <Outline> ());
								if (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.transform.GetChild (0).gameObject.name.Contains ("Outline")) {
									Destroy (other.gameObject.GetComponent<HandCollide> ().GrabThisObject.transform.GetChild (0).gameObject);
								}
							}
							if (GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Mummola1Part1"
							    && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Treehouse2") {
								Destroy (NewGr, 2.5f);
							}
						} else {
							other.gameObject.GetComponent<HandCollide> ().GrabThisObject = gameObject;
						}
					// This plays the second AudioSource found on the hand's parents, so at least
					// two must exist.
					other.GetComponentsInParent<AudioSource> () [1].Play ();
					other.gameObject.GetComponent<RollBackPositions> ().movement.SetVelocityZero ();
					if (gameObject.name == "Knife" || gameObject.name == "KnifeSmall") {
						GetComponents<AudioSource> () [1].Play ();
					}
					other.gameObject.GetComponent<HandCollide> ().animaattori.SetInteger ("Grab", 1);
					other.gameObject.GetComponent<HandCollide> ().thumb.SetActive (true);
					other.gameObject.GetComponent<HandCollide> ().thumb.GetComponent<Animator> ().SetInteger ("Grab", 1);
					other.gameObject.GetComponent<HandCollide> ().touchMe = true;
					other.gameObject.GetComponent<HandCollide> ().StartGimmeABreak ();
					// Once taken from, an OpenSomethingScript object has its box collider turned
					// off. Its polygon collider is also turned off, except in the Mummola1Part1
					// and Rattaissa1 scenes.
					if (gameObject.GetComponent <OpenSomethingScript> () && gameObject.GetComponent <BoxCollider2D> ()) {
						gameObject.GetComponent <BoxCollider2D> ().enabled = false;
					}
					if (gameObject.GetComponent <OpenSomethingScript> () && gameObject.GetComponent <PolygonCollider2D> ()
					    && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Mummola1Part1"
					    && GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().nameofscene != "Rattaissa1") {
						gameObject.GetComponent <PolygonCollider2D> ().enabled = false;
					}
					}
				}
			} else {
				if (other.gameObject.GetComponentInParent<HandCollide> ().GrabThisObject == null) {
					other.gameObject.GetComponentInParent<HandCollide> ().GrabThisObject = gameObject;
					if (drophelp == false) {
						gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
						gameObject.GetComponent<Rigidbody2D> ().velocity = Vector3.zero;
						gameObject.GetComponent<Rigidbody2D> ().constraints = RigidbodyConstraints2D.FreezeAll;
					}
				}
				other.GetComponentsInParent<AudioSource> () [1].Play ();
				other.gameObject.GetComponent<RollBackPositions> ().movement.SetVelocityZero ();
				if (gameObject.name == "Knife" || gameObject.name == "KnifeSmall") {
					GetComponents<AudioSource> () [1].Play ();
				}
				other.gameObject.GetComponent<HandCollide> ().animaattori.SetInteger ("Grab", 1);
				if(other.gameObject.GetComponent<HandCollide> ().thumb){
					print ("WTF IS HAPPENING HERE REALLY=??==??");
					other.gameObject.GetComponent<HandCollide> ().thumb.GetComponent<Animator> ().SetInteger ("Grab", 1);
				}
				other.gameObject.GetComponent<HandCollide> ().touchMe = true;
				other.gameObject.GetComponent<HandCollide> ().StartGimmeABreak ();
			}
		}
    }


	void OnTriggerExit2D(Collider2D coll){
		// The hand's grab is cleared on exit unless a rollback is carrying it.
		if (coll.gameObject.GetComponent <HandCollide> () && !coll.gameObject.GetComponent <RollBackPositions>().rollingback) {
			coll.gameObject.GetComponent<HandCollide> ().GrabThisObject = null;
		}
		// Any leaving hand makes the body dynamic and unconstrained again, unless the leaving
		// object is tagged WebZone. A 55-value GEEZE source stays frozen.
		if (!(coll.gameObject.tag == "WebZone") && coll.gameObject.GetComponent <HandCollide>()) {
			if (!(gameObject.GetComponent <OpenSomethingScript>() && gameObject.GetComponent <OpenSomethingScript> ().fridge1hatch2null3 == 55)) {
				if (GetComponent<Rigidbody2D> ().isKinematic) {
					GetComponent<Rigidbody2D> ().isKinematic = false;
				}
			gameObject.GetComponent <Rigidbody2D> ().constraints = RigidbodyConstraints2D.None;
			}
		}
		// Wall deaths come back only if playeri was captured.
		if (playeri != null && playeri.GetComponentInParent <HandCollide> ()) {
			playeri.GetComponentInParent<HandCollide> ().DieFromWalls ();
		}
	}
	void OnCollisionEnter2D(Collision2D coll){
		// The outline reappears when this dynamic object hits something other than the Player.
		if (coll.gameObject.tag != "Player" && gameObject.GetComponent <Outline>() && !gameObject.GetComponent <Outline>().enabled &&
		    gameObject.tag != "TickingBomb" && gameObject.GetComponent<Rigidbody2D> ().isKinematic == false
		    && !GetComponent <TagChange>()) {
			gameObject.GetComponent<Outline>().enabled = true;
			}
		// Drop sounds play only while drophelp is set. A Bomb uses its second AudioSource and
		// won't restart it while playing. A clamp plays a random savethis entry (index 0 to
		// Length−1). Other dynamic objects play their first AudioSource.
		if (coll.gameObject.tag != "Player" && drophelp == true && !GetComponent <TagChange> ()) {
			if (gameObject.name == "Bomb") {
				if (!GetComponents<AudioSource> () [1].isPlaying) {
					GetComponents<AudioSource> () [1].Play ();
				}
			} else if (GetComponent<AudioSource>() && gameObject.GetComponent<Rigidbody2D>().isKinematic == false &&
				gameObject.name != "clamp-right" && gameObject.name != "clamp-left") {
				GetComponents<AudioSource> ()[0].Play ();
			} else if (gameObject.name == "clamp-right" || gameObject.name == "clamp-left") {
				gameObject.GetComponent <OpenSomethingScript>().savethis[Random.Range(0, GetComponent <OpenSomethingScript>().savethis.Length)].GetComponent<AudioSource> ().Play ();
			}
			// Clearing drophelp after the frame lets only the first impact make a drop sound.
			if (!gameObject.GetComponent<Rigidbody2D> ().isKinematic) {
				StartCoroutine (drophelpwait ());
			}
		}
	}
	void OnCollisionStay2D(Collision2D coll){
		// This matches OnCollisionEnter2D, but the outline is not restored while the object still
		// touches the hand collider.
		if ((playeri == null || GetComponent <Collider2D>().IsTouching(playeri) == false) && coll.gameObject.tag != "Player" && gameObject.GetComponent <Outline>() && !gameObject.GetComponent <Outline>().enabled &&
			gameObject.tag != "TickingBomb" && gameObject.GetComponent<Rigidbody2D> ().isKinematic == false
			&& !GetComponent <TagChange>()) {
			gameObject.GetComponent<Outline>().enabled = true;
		}
	}

	IEnumerator drophelpwait(){
		yield return new WaitForEndOfFrame();
		drophelp = false;
	}

	void OnTriggerStay2D(Collider2D other){
		// Nothing happens until playeri is set and the grabber has an rb.
		if (playeri == null || !playeri.gameObject.GetComponentInParent <RollBackPositions> ().grabber.rb) {
			return;
		}
		// Inside a WebZone, a non-Pullo CollusionObject, CollusionFruit or "rock for grab" is
		// dropped. Objects with SplatOnFall are dropped only if they are fruit or named Vasunia.
		// The first DropSound plays first.
		if (other.gameObject.tag == "WebZone" 
		         && gameObject.tag != "Pullo"){
			if (tag == "CollusionObject" || tag == "CollusionFruit" || gameObject.name == "rock for grab"){
				if(!gameObject.GetComponent <SplatOnFall>() || gameObject.tag == "CollusionFruit" || gameObject.name == "Vasunia"){
				Debug.Log ("SmallZoneDrop");
				if (gameObject.GetComponent <DropSound> ()) {
					gameObject.GetComponent <DropSound> ().sounds [0].GetComponent <AudioSource> ().Play ();
				}
				// The drop is skipped while the Player's held object is a Pullo.
				if (GameObject.FindGameObjectWithTag ("Player").GetComponent <HandCollide> ().GrabThisObject.tag != "Pullo") { 
					playeri.gameObject.GetComponentInParent <RollBackPositions> ().grabber.DropObject ();
				}
			}
		}
	}
}
}
