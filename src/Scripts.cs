/*
 * Three Unity components for 2D sprite objects. Outline creates a child copy of the object's
 * sprite, tints it with a blue, red or yellow material, pulses its alpha with coroutines and keeps
 * its scale and offset in sync each frame; red outlines can also pulse the object's own tint.
 * SplatOnFall counts scenery triggers while an object is flagged to splat, then on impact swaps
 * the sprite for a splat object, fades it out, disables any Outline and destroys the object.
 * ToolFickle briefly makes a tool untakeable and translucent, then hands it back to the player or
 * releases it to physics, depending on whether a hand collider still overlaps it.
 */
using System;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Renderer))]
public class Outline : MonoBehaviour
{
	/// <summary>
	/// Picks the outline material in Start: 0 blue, 1 red, 2 yellow; any other value creates no
	/// outline sprite.
	/// </summary>
	public int color;
	/// <summary>
	/// When true, Start creates no outline sprite and starts no glow, whatever the color.
	/// </summary>
	public bool eraseRenderer;

	/// <summary>
	/// Local offset of the outline sprite; Update applies it only after OutlineFickle has set
	/// sizeSetter.
	/// </summary>
	[Range(-0.5f, 0.5f)]
	public float xPosition;
	[Range(-0.5f, 0.5f)]
	public float yPosition;

	/// <summary>
	/// Set by OutlineFickle and never cleared here, so Update keeps applying size and offset even
	/// after the coroutines are stopped.
	/// </summary>
	bool sizeSetter;

	[Range(1.01f, 1.75f)]
	public float ySize = 1.2f;

	[Range(1.01f, 1.75f)]
	public float xSize = 1.2f;


	GameObject OutlineSprite;
	
	public Material originalMaterial;

	/// <summary>
	/// Only matters for color 1, where it decides whether the object's own tint pulses as well.
	/// </summary>
	public bool ObjectFickles = true;

	/// <summary>
	/// Size and offset are written every frame so changes made in the Inspector take effect live.
	/// </summary>
	void Update()
	{
		if (sizeSetter)
		{
			OutlineSprite.transform.localScale = new Vector3(xSize, ySize, 1f);
			OutlineSprite.transform.localPosition = new Vector2(xPosition, yPosition);
		}
	
		// Disabling this component runs OnDisable, which hides the outline and resets the tint.
		if (gameObject.GetComponent<DangerZone>() && gameObject.GetComponent<DangerZone>().destroyingItself)
		{
			gameObject.GetComponent<Outline>().enabled = false;
		}
	}

	/// <summary>
	/// The checks below run in order and the first match wins, so an object with BalleroScript gets
	/// 1.07 even if its name contains Bomb. The ENDER check looks for that object anywhere in the
	/// scene, not on this one.
	/// </summary>
	void Start()
	{

		//Spesial sizes given here----------------

		if (gameObject.GetComponent<BalleroScript>())
		{
			xSize = 1.07f;
			ySize = 1.07f;
		}
		else if (gameObject.GetComponent<TagChange>() && gameObject.name.Contains("Baby"))
		{
			xSize = 1.24f;
			ySize = 1.14f;
		}
		else if (gameObject.GetComponent<TagChange>() && !gameObject.name.Contains("Baby"))
		{
			xSize = 1.24f;
			ySize = 1.1f;
		}
		else if (gameObject.name.Contains("Scissor"))
		{
			xSize = 1.15f;
			ySize = 1.1f;
		}
		else if (gameObject.name.Contains("Bomb"))
		{
			xSize = 1.1f;
			ySize = 1.1f;
		}
		else if (GameObject.Find("ENDER"))
		{
			xSize = 1.05f;
			ySize = 1.05f;
		}


		//End of Special Sizes-------------------

		if (!eraseRenderer && color == 1 && ObjectFickles)
		{
			// Red outlines also pulse the object's own sprite color; see Outlineglow.
			StartCoroutine(Outlineglow());		
		}
	
		//-----------Sprite clone for outline
		if (color == 0 && !eraseRenderer)
		{
			// The three color branches are identical except for the material they load. The
			// outline is parented to this object so it follows its movement, and its flip flags
			// are copied so the silhouette matches.
			OutlineSprite = new GameObject(gameObject.name + "-Outline");
			OutlineSprite.AddComponent<SpriteRenderer>();
			OutlineSprite.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
			OutlineSprite.transform.position = transform.position;
			OutlineSprite.transform.SetParent(transform);
			OutlineSprite.transform.rotation = transform.rotation;

			if (gameObject.GetComponent<SpriteRenderer>().flipX)
			{
				OutlineSprite.GetComponent<SpriteRenderer>().flipX = true;
			}
			if (gameObject.GetComponent<SpriteRenderer>().flipY)
			{
				OutlineSprite.GetComponent<SpriteRenderer>().flipY = true;
			}


			//Asetetaan oikea outlinevärimateriaali
			OutlineSprite.GetComponent<Renderer>().material = Resources.Load("Materials/BlueSprite") as Material;


			//sorting layer
			OutlineSprite.GetComponent<SpriteRenderer>().sortingLayerID = -533183701;
			// A sorting order of 999 draws the outline above most sprites on that layer.
			OutlineSprite.GetComponent<SpriteRenderer>().sortingOrder = 999;

			// Starts the alpha pulse and, by setting sizeSetter, the per-frame size sync in
			// Update.
			StartCoroutine(OutlineFickle());


		}
		//----------------Clone ends
		else if (color == 1 && !eraseRenderer)
		{
			OutlineSprite = new GameObject(gameObject.name + "-Outline");
			OutlineSprite.AddComponent<SpriteRenderer>();
			OutlineSprite.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
			OutlineSprite.transform.position = transform.position;
			OutlineSprite.transform.SetParent(transform);
			OutlineSprite.transform.rotation = transform.rotation;

			if (gameObject.GetComponent<SpriteRenderer>().flipX)
			{
				OutlineSprite.GetComponent<SpriteRenderer>().flipX = true;
			}
			if (gameObject.GetComponent<SpriteRenderer>().flipY)
			{
				OutlineSprite.GetComponent<SpriteRenderer>().flipY = true;
			}


			//Asetetaan oikea outlinevärimateriaali
			OutlineSprite.GetComponent<Renderer>().material = Resources.Load("Materials/RedSprite") as Material;

			//sorting layer
			OutlineSprite.GetComponent<SpriteRenderer>().sortingLayerID = -533183701;
			OutlineSprite.GetComponent<SpriteRenderer>().sortingOrder = 999;

			StartCoroutine(OutlineFickle());


		}

		else if (color == 2 && !eraseRenderer)
		{
			OutlineSprite = new GameObject(gameObject.name + "-Outline");
			OutlineSprite.AddComponent<SpriteRenderer>();
			OutlineSprite.GetComponent<SpriteRenderer>().sprite = gameObject.GetComponent<SpriteRenderer>().sprite;
			OutlineSprite.transform.position = transform.position;
			OutlineSprite.transform.SetParent(transform);
			OutlineSprite.transform.rotation = transform.rotation;

			if (gameObject.GetComponent<SpriteRenderer>().flipX)
			{
				OutlineSprite.GetComponent<SpriteRenderer>().flipX = true;
			}
			if (gameObject.GetComponent<SpriteRenderer>().flipY)
			{
				OutlineSprite.GetComponent<SpriteRenderer>().flipY = true;
			}


			//Asetetaan oikea outlinevärimateriaali
			OutlineSprite.GetComponent<Renderer>().material = Resources.Load("Materials/YellowSprite") as Material;

			//sorting layer
			OutlineSprite.GetComponent<SpriteRenderer>().sortingLayerID = -533183701;
			OutlineSprite.GetComponent<SpriteRenderer>().sortingOrder = 999;

			StartCoroutine(OutlineFickle());


		}


	}

	/// <summary>
	/// Stopping coroutines halts both pulses; the white color undoes any tint Outlineglow left on
	/// the object.
	/// </summary>
	void OnDisable()
	{

		StopAllCoroutines();
		//kun objekti kyllästyy outlineen niin outline ei vaan olehankkii objektille takaisin tavallista väriä?!? (toisaalta!?)
		if (OutlineSprite)
		{
			OutlineSprite.GetComponent<SpriteRenderer>().enabled = false;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
		}

		// For these two kinds of object, disabling is final: the component removes itself instead
		// of waiting to be re-enabled.
		if (gameObject.GetComponent<OpenSomethingScript>() || gameObject.GetComponent<SplatOnFall>())
		{
			Destroy(gameObject.GetComponent<Outline>());
		}
	}

	/// <summary>
	/// Only the outline is shown again; the coroutines stopped in OnDisable are not restarted here,
	/// so the outline keeps its last alpha.
	/// </summary>
	void OnEnable()
	{
		if (OutlineSprite && !OutlineSprite.GetComponent<Renderer>().enabled)
		{
			OutlineSprite.GetComponent<Renderer>().enabled = true;
		}
	}

	/// <summary>
	/// Green and blue start at 0.6 and rise by 0.03 every 0.08 s, since subtracting the negative
	/// step adds it. After about 14 steps blue reaches 1, the loop holds for 1 s, flips the step's
	/// sign and darkens back to 0.6, then repeats. Red stays at 1 throughout.
	/// </summary>
	IEnumerator Outlineglow() //objektin värikirkkauden kasvattelu normal variin kohdalla
	{
		float colorchange = -0.03f;
		gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 0.6f, 0.6f);

		while (true)
		{
			yield return new WaitForSeconds(0.08f);
			Color newcolor = new Color(1, (gameObject.GetComponent<SpriteRenderer>().color.g - colorchange), (gameObject.GetComponent<SpriteRenderer>().color.b - colorchange));
			gameObject.GetComponent<SpriteRenderer>().color = newcolor;

			if (gameObject.GetComponent<SpriteRenderer>().color.b <= 0.6f || gameObject.GetComponent<SpriteRenderer>().color.b >= 1f)
			{
				if (gameObject.GetComponent<SpriteRenderer>().color.b >= 1f)
				{
					yield return new WaitForSeconds(1.0f);
				}
				colorchange = -colorchange;
			}
		}
	}

	/// <summary>
	/// Same triangle wave as Outlineglow, applied to the outline's alpha: it starts at 0.4, climbs
	/// 0.03 per 0.08 s to 0.8, holds 1 s and falls back. The first wait of one frame lets the
	/// starting alpha show before the loop changes it.
	/// </summary>
	IEnumerator OutlineFickle() //outlinen värikirkkauden kasvattelu normal variin kohdalla
	{
		sizeSetter = true;
		float colorchange = -0.03f;
		OutlineSprite.GetComponent<SpriteRenderer>().color = new Color(OutlineSprite.GetComponent<SpriteRenderer>().color.r, OutlineSprite.GetComponent<SpriteRenderer>().color.g, OutlineSprite.GetComponent<SpriteRenderer>().color.b, 0.4f);
		yield return new WaitForEndOfFrame();

		while (true)
		{
			yield return new WaitForSeconds(0.08f);
			Color newcolor = new Color(OutlineSprite.GetComponent<SpriteRenderer>().color.r, OutlineSprite.GetComponent<SpriteRenderer>().color.g, OutlineSprite.GetComponent<SpriteRenderer>().color.b, (OutlineSprite.GetComponent<SpriteRenderer>().color.a - colorchange));
			OutlineSprite.GetComponent<SpriteRenderer>().color = newcolor;

			if (OutlineSprite.GetComponent<SpriteRenderer>().color.a <= 0.4f || OutlineSprite.GetComponent<SpriteRenderer>().color.a >= 0.8f)
			{
				if (OutlineSprite.GetComponent<SpriteRenderer>().color.a >= 0.8f)
				{
					yield return new WaitForSeconds(1.0f);
				}
				colorchange = -colorchange;
			}
		}
	}

	/// <summary>
	/// Stops the pulse first so the two coroutines don't both write the alpha. It expects
	/// OutlineSprite to exist, so it needs an outline created in Start.
	/// </summary>
	public void StartDying()
	{
		StopAllCoroutines();
		StartCoroutine(OutlineDie());
	}

	/// <summary>
	/// Alpha drops from 0.5 by 0.03 every 0.08 s, reaching zero after about 17 steps (roughly 1.4
	/// s). The loop never exits on its own and runs until the coroutines are stopped.
	/// </summary>
	IEnumerator OutlineDie()
	{
		OutlineSprite.GetComponent<SpriteRenderer>().color = new Color(OutlineSprite.GetComponent<SpriteRenderer>().color.r, OutlineSprite.GetComponent<SpriteRenderer>().color.g, OutlineSprite.GetComponent<SpriteRenderer>().color.b, 0.5f);
		yield return new WaitForEndOfFrame();

		while (true)
		{
			yield return new WaitForSeconds(0.08f);
			Color newcolor = new Color(OutlineSprite.GetComponent<SpriteRenderer>().color.r, OutlineSprite.GetComponent<SpriteRenderer>().color.g, OutlineSprite.GetComponent<SpriteRenderer>().color.b, (OutlineSprite.GetComponent<SpriteRenderer>().color.a - 0.03f));
			OutlineSprite.GetComponent<SpriteRenderer>().color = newcolor;
		}
	}

	/// <summary>
	/// Swaps only the material, leaving the pulse and size running. Values outside 0 to 2 change
	/// nothing, and it expects the outline sprite from Start.
	/// </summary>
	public void ColorChanger(int vari)
	{
		if (vari == 0)
		{
			OutlineSprite.GetComponent<Renderer>().material = Resources.Load("Materials/BlueSprite") as Material;
		}
		else if (vari == 1)
		{
			OutlineSprite.GetComponent<Renderer>().material = Resources.Load("Materials/RedSprite") as Material;
		}
		else if (vari == 2)
		{
			OutlineSprite.GetComponent<Renderer>().material = Resources.Load("Materials/YellowSprite") as Material;
		}
	}
}
public class SplatOnFall : MonoBehaviour
{
	/// <summary>
	/// Read here but never changed in this class.
	/// </summary>
	public int NumberOfDrops;
	public bool achibool = true;
	/// <summary>
	/// When NumberOfDrops reaches this value, Update sets splat, and nothing here resets it to
	/// false.
	/// </summary>
	public int DropsSurvived = 1;

	/// <summary>
	/// Net number of Scenery triggers overlapping while splat is set; waitandsplat uses it to
	/// choose the splat type.
	/// </summary>
	public int surfaceCheck;
	public bool splat;

	public GameObject splatted;
	public GameObject flatsplatted;

	public GameObject firstsplat;

	public GameObject vipunen;

	void Update()
	{
		if (NumberOfDrops == DropsSurvived)
		{
			splat = true;

		}
	}


	/// <summary>
	/// The first block runs on a non-player hit before splatting is armed and shows the first splat
	/// stage, hiding the intact sprite.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag != "Player" && tag == "CollusionObject" && !splat && (NumberOfDrops == 1))
		{
			GetComponent<SpriteRenderer>().enabled = false;
			firstsplat.SetActive(true);
		}
		
		if (other.gameObject.tag != "Player")
		{
			if (gameObject.tag == "CollusionFruit" && other.gameObject.name == "CollideriBlenderille")
			{
				// A fruit touching the blender's collider is passed to the Blender instead of
				// splatting.
				GameObject.Find("Blender").GetComponent<Blender>().StartSomethingSilly(GetComponent<Collider2D>());
			}
			else if (splat)
			{
				if (NumberOfDrops == 2)
				{
					if (firstsplat)
					{
						firstsplat.SetActive(false);
					}
					else
					{
						StartCoroutine(waitandsplat());
					}
				}
				if (gameObject.tag == "CollusionFruit" || gameObject.tag == "Tool")
				{
				}
				else
				{
					gameObject.transform.rotation = new Quaternion(0, 0, 0, 0);
				}

				// Colliders are disabled so no further collisions start another splat while
				// waitandsplat runs.
				if (gameObject.GetComponent<PolygonCollider2D>())
				{
					gameObject.GetComponent<PolygonCollider2D>().enabled = false;
				}
				if (gameObject.GetComponent<BoxCollider2D>())
				{
					gameObject.GetComponent<BoxCollider2D>().enabled = false;
				}

				StartCoroutine(waitandsplat());
			}
		}
	}

	/// <summary>
	/// The 0.01 s wait lets the name change and the glow shutdown happen before the sprite is
	/// hidden.
	/// </summary>
	IEnumerator waitandsplat()
	{
		if (vipunen != null && gameObject.name == "HAJOAN")
		{
			vipunen.name = "vipuused";
		}
		if (gameObject.name == "TuhoutuuHelposti" && gameObject.GetComponentInChildren<GlowSpinner>())
		{
			gameObject.GetComponentInChildren<GlowSpinner>().KillGlow();
		}
		yield return new WaitForSeconds(0.01f);



		GetComponent<SpriteRenderer>().enabled = false; // ^^ due to Achievement bug
		// Three to nineteen overlapping scenery triggers give the flat splat, fewer than three the
		// normal splat; twenty or more shows neither. For example, 5 gives the flat splat plus the
		// second AudioSource if there is one.
		if (surfaceCheck >= 3 && surfaceCheck < 20)
		{
			if (gameObject.tag == "CollusionFruit" || gameObject.tag == "Tool")
			{
			}
			else
			{
				gameObject.transform.rotation = new Quaternion(0, 0, 0, 0);
			}
			// Unparenting keeps the splat in place in the world rather than moving with the
			// object, which is destroyed soon after.
			flatsplatted.transform.parent = null;
			flatsplatted.SetActive(true);

			if (gameObject.GetComponents<AudioSource>().Length > 1)
			{
				gameObject.GetComponents<AudioSource>()[1].Play();
			}
		}
		else if (surfaceCheck < 3)
		{
			if (gameObject.tag == "CollusionFruit" || gameObject.tag == "Tool")
			{
			}
			else
			{
				gameObject.transform.rotation = new Quaternion(0, 0, 0, 0);
			}
			splatted.transform.parent = null;
			splatted.SetActive(true);
		}

		if (GetComponent<Outline>())
		{
			GetComponent<Outline>().enabled = false;
		}


		// Any later run of this coroutine then falls outside both ranges and shows no new splat.
		surfaceCheck = 99;

		if (flatsplatted)
		{
			Destroy(flatsplatted, 0.3f);
		}

		// Fruits other than Vasunia keep the splat visible for 0.5 s; everything else for 0.2 s.
		if (gameObject.tag == "CollusionFruit" && gameObject.name != "Vasunia")
		{
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.2f);
		}

		// Alpha steps from 0.8 down to 0 in 0.1 steps, each at least one frame apart, before the
		// splat and then this object are destroyed.
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.8f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.7f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.6f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.5f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.4f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.3f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.2f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0.1f);
		yield return new WaitForSeconds(0.01f);
		splatted.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0f);
		Destroy(splatted);

		Destroy(gameObject);
	}



	/// <summary>
	/// Only counted once splat is set, so contacts made before arming don't affect the splat type.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		if (splat && other.gameObject.tag == "Scenery")
		{
			surfaceCheck++;
		}
	}

	void OnTriggerExit2D(Collider2D other)
	{
		if (splat && other.gameObject.tag == "Scenery")
		{
			surfaceCheck--;
		}
	}
}
public class ToolFickle : MonoBehaviour
{
	/// <summary>
	/// True while a hand or player trigger overlaps; fickle reads it after its delay.
	/// </summary>
	bool Staying;
	public bool canTake = true;

	public void startFickle()
	{
		StartCoroutine(fickle());
	}
	/// <summary>
	/// For 1.3 s the tool can't be taken and is shown at 0.6 alpha, unless it has SplatOnFall.
	/// Afterwards it is always restored to opaque and takeable, and Staying picks the outcome.
	/// </summary>
	IEnumerator fickle()
	{
		canTake = false;

		if (gameObject.GetComponent<SpriteRenderer>() && !(gameObject.GetComponent<SplatOnFall>()))
		{
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.6f);
		}

		yield return new WaitForSeconds(1.3f);

		if (Staying)
		{
			if (gameObject.GetComponent<SpriteRenderer>())
			{
				gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
			}

			canTake = true;

			// If the hand is still there, a draggable tool that isn't a ticking bomb is put
			// straight back into the player's grab, with wall deaths suppressed first.
			if (gameObject.GetComponent<DraggableObjects>() && gameObject.tag != "TickingBomb")
			{
				GameObject.FindGameObjectWithTag("Player").GetComponent<HandCollide>().DontDieFromWalls();
				gameObject.GetComponent<DraggableObjects>().drophelp = false;
				gameObject.GetComponent<DraggableObjects>().DoTheGrabbins(GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>());
			}
		}
		else if (!Staying)
		{
			if (gameObject.GetComponent<SpriteRenderer>())
			{
				gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
			}

			canTake = true;

			if (gameObject.GetComponent<DraggableObjects>())
			{
				gameObject.GetComponent<DraggableObjects>().drophelp = false;
			}

			// With no hand present, the tool is handed back to physics: non-kinematic and free to
			// move and rotate. This branch expects a Rigidbody2D on the object.
			if (GetComponent<Rigidbody2D>().isKinematic)
			{
				GetComponent<Rigidbody2D>().isKinematic = false;
			}
			gameObject.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
		}
	}

	void OnTriggerEnter2D(Collider2D collideri)
	{
		// Entering counts only the ObjectHand tag, while staying and exiting also count Player; a
		// Player that is already overlapping sets Staying on the next stay callback.
		if (collideri.gameObject.tag == "ObjectHand")
		{
			Staying = true;
		}

	}
	void OnTriggerStay2D(Collider2D collideri)
	{
		if (collideri.gameObject.tag == "ObjectHand" || collideri.gameObject.tag == "Player")
		{
			Staying = true;
		}

	}
	void OnTriggerExit2D(Collider2D collideri)
	{
		// Any matching exit clears the flag, even if another matching collider still overlaps.
		if (collideri.gameObject.tag == "ObjectHand" || collideri.gameObject.tag == "Player")
		{
			Staying = false;
		}

	}
}
