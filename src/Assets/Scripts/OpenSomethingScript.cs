/*
 * Reacts to the player's hand grabbing an interactive scene object. JumpToScene is the public
 * entry and is passed the hand. It plays sounds, hides this sprite for most modes and starts one
 * coroutine chosen by fridge1hatch2null3. Each coroutine moves the targets (puffORhatch, vipu,
 * ONLYVENDINGVIPU) by animator, physics or hinge motor, and sets the hand's
 * RollBackPositions.HowFastRollBack to 14, or 21 when opening. It then waits until the hand
 * trail's centerPositions count has shrunk by howLongHatchGetback/2, drops the held object, sets
 * the speed back to 1 and, in most modes, destroys this object. Awake separately removes surplus
 * objects tagged SaveMe and SaveMe2, except on the two clamp objects.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI; 



public class OpenSomethingScript : MonoBehaviour {
	public GameObject puffORhatch;
	public GameObject[] savethis;
	public GameObject[] savethis2;
	public GameObject vipu;
	/// <summary>
	/// Scene object whose animator, outline, sound and child collider are driven by waitanddickens.
	/// </summary>
	public GameObject ONLYVENDINGVIPU; // this becomes vipu
	/// <summary>
	/// Set to true by another instance's waitandopen while it is opening the hatch and cleared a
	/// second later. No method here reads it.
	/// </summary>
	public bool openingthehatch=false;
	/// <summary>
	/// Trail length the hand must roll back before the coroutines continue; they wait for it to
	/// drop by half, with integer division (8 gives 4, 7 gives 3).
	/// </summary>
	public int howLongHatchGetback=8;
	/// <summary>
	/// JumpToScene handles the values 1, 2, 3, 4, 7, 9 and 55; any other value starts no coroutine,
	/// though the sounds and sprite hiding still happen.
	/// </summary>
	public int fridge1hatch2null3=1;//write here what you want to do jump=1, open=2, sceneload
	void Awake(){
		
		// The objects named clamp-left and clamp-right skip all tag pruning and leave savethis and
		// savethis2 as set in the Inspector.
		if (gameObject.name=="clamp-left" || gameObject.name=="clamp-right"){}else{
			// Only slot 0 is filled; slot 1 stays null.
			savethis= new GameObject [2];
			savethis[0] = GameObject.FindGameObjectWithTag("SaveMe"); // seuraa tagia. uusin: lisää
			// With two or more SaveMe objects, the first one the tag query returns is destroyed,
			// so only one SaveMe object stays in play.
			if (GameObject.FindGameObjectsWithTag("SaveMe").Length > 1) // jos on enemmän kuin "1" niin tapahtuu
			{ print ("aika cool, päästiin tuhoamaan"); Destroy(GameObject.FindGameObjectsWithTag("SaveMe")[0]);}
			
		// The SaveMe2 pruning only runs with four or more objects, and then removes entries 2 and
		// 3 of a fresh query, leaving entries 0 and 1 plus any past index 3.
		savethis2= GameObject.FindGameObjectsWithTag("SaveMe2"); // seuraa tagia. uusin: lisää
			if (GameObject.FindGameObjectsWithTag("SaveMe2").Length > 3)
			{ print ("aika cool, päästiin tuhoamaan pilviä"); Destroy(GameObject.FindGameObjectsWithTag("SaveMe2")[2]);Destroy(GameObject.FindGameObjectsWithTag("SaveMe2")[3]);}
		
		}
		
	}
	
	
	/// <summary>
	/// Entry point for a grab, passed the hand object that needs a RollBackPositions component,
	/// which every coroutine uses.
	/// </summary>
	public void JumpToScene(GameObject handy){
		// Inside the scenes Work3 and Holidays3, and in mode 55, the target's own sound is not
		// played here.
		if (SceneManager.GetActiveScene().name!="Work3"){
		if (SceneManager.GetActiveScene().name!="Holidays3"){
		if(puffORhatch && puffORhatch.GetComponent<AudioSource>() && fridge1hatch2null3!=55)puffORhatch.GetComponent<AudioSource>().Play();
		}
		}
		// Objects whose name contains vipuimportant stay silent here; waitanddickens decides their
		// sound instead.
		if(GetComponent<AudioSource>()){if(!gameObject.name.Contains("vipuimportant"))
			GetComponent<AudioSource>().Play();}//sound, stops if important vipu
		// Modes 3 and 4 keep the sprite visible at this point: mode 3 fades it out later and mode
		// 4 hides it itself.
		if(GetComponent<SpriteRenderer>() && fridge1hatch2null3!=3 && fridge1hatch2null3!=4){
			GetComponent<SpriteRenderer>().enabled=false;
		}
		
			
			
		// Each mode value starts exactly one coroutine, because the values are distinct.
		if(fridge1hatch2null3==1){StartCoroutine(waitandjump(handy));}
		if(fridge1hatch2null3==2){StartCoroutine(waitandopen(handy));}
		if(fridge1hatch2null3==3){StartCoroutine(waitandcontinue(handy));}
		if(fridge1hatch2null3==4){StartCoroutine(waitandcontinuetwo(handy));}
		if(fridge1hatch2null3==9){StartCoroutine(waitandPULL(handy));}
		if(fridge1hatch2null3==7){StartCoroutine(waitanddickens(handy));}
		if(fridge1hatch2null3==55){StartCoroutine(waitandcontinuetwoIMPOSTOR(handy));}
		// if nothing then no go
			
	}
	
	

	/// <summary>
	/// Mode 7. Both the own collider and the lever child's collider are turned off first, so the
	/// object can't be grabbed again while the coroutine runs.
	/// </summary>
	IEnumerator waitanddickens(GameObject handy){ GetComponent<PolygonCollider2D>().enabled=false;
		ONLYVENDINGVIPU.GetComponentInChildren<PolygonCollider2D>().enabled=false;// the vipu cannot be picked from sporti


			handy.GetComponent<RollBackPositions>().HowFastRollBack=14;
		ONLYVENDINGVIPU.GetComponent<Outline>().enabled=false;
			ONLYVENDINGVIPU.GetComponent<Animator>().SetTrigger("VIPUILE");


						// The branch is chosen by this object's own name: vipuimportant, then
						// vipuused, then everything else.
						if(gameObject.name.Contains("vipuimportant")){
							// If the ImportantVipuScript target is named BakePaper, only this
							// object's sound plays and the lever is not triggered.
							if (GetComponent<ImportantVipuScript>().hajota && GetComponent<ImportantVipuScript>().hajota.name=="BakePaper"){GetComponent<AudioSource>().Play();}
							else{

								// Otherwise the child's movestuff runs, both sounds play and vipu
								// gets the DO trigger.
								ONLYVENDINGVIPU.transform.GetChild(0).gameObject.GetComponent<ImportantVipuScript>().movestuff();
										ONLYVENDINGVIPU.GetComponent<AudioSource>().Play();
											vipu.GetComponent<AudioSource>().Play();
								vipu.GetComponent<Animator>().SetTrigger("DO");
							}

							ONLYVENDINGVIPU.GetComponent<Animator>().SetTrigger("VIPUILEPOIS");
							ONLYVENDINGVIPU.GetComponent<Outline>().enabled=true;

					} 			
		else if(gameObject.name.Contains("vipuused")){
			// For vipuused, only the scenes Work3 and Holidays1 react; in any other scene this
			// step does nothing.
			if(SceneManager.GetActiveScene().name=="Work3"){
				vipu.GetComponent<Animator>().SetTrigger("DO");
				ONLYVENDINGVIPU.GetComponent<AudioSource>().Play();
				vipu.GetComponent<AudioSource>().Play();
					} 
						else if(SceneManager.GetActiveScene().name=="Holidays1"){
				ONLYVENDINGVIPU.GetComponent<AudioSource>().Play();
				// Holidays1 needs an object named Flame with an AudioSource, and vipu needs a
				// GrillausScripti.
				GameObject.Find("Flame").GetComponent<AudioSource>().Play();
				vipu.GetComponent<GrillausScripti>().NYRILLATAAN();
				}
			}
		
		else if(!gameObject.name.Contains("vipuused")){
							// Plain case: trigger the lever, start puffORhatch's animator and put
							// the lever back with its outline.
							vipu.GetComponent<Animator>().SetTrigger("DO");
							ONLYVENDINGVIPU.GetComponent<AudioSource>().Play();
							vipu.GetComponent<AudioSource>().Play();
							puffORhatch.GetComponent<Animator>().enabled=true;

							ONLYVENDINGVIPU.GetComponent<Animator>().SetTrigger("VIPUILEPOIS");
							ONLYVENDINGVIPU.GetComponent<Outline>().enabled=true;
			// Renaming the child to vipuused makes any later run of this script on that child take
			// the vipuused paths, both above and after the wait.
			ONLYVENDINGVIPU.transform.GetChild(0).gameObject.name="vipuused";
						}
						
						
		// In help mode, grabbing the expected next object (nextKerattava) adds to its
		// sohimiskerrat count. Grabbing a different object that carries OrderNumberSkripti calls
		// Lopeta on it. The same rule repeats in every coroutine below.
		if(PointsScript.instance.HelpIsOn)	
		{
			if(ONLYVENDINGVIPU.GetComponent<OrderNumSohittu>() && ONLYVENDINGVIPU == PointsScript.instance.nextKerattava)
				ONLYVENDINGVIPU.GetComponent<OrderNumSohittu>().sohimiskerrat++;
			else if (ONLYVENDINGVIPU.GetComponent<OrderNumberSkripti>() && ONLYVENDINGVIPU != PointsScript.instance.nextKerattava)
				ONLYVENDINGVIPU.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
		}
					
						
		// x is the trail length at the start. The loop yields about one frame at a time until the
		// count is at or below x - howLongHatchGetback/2, so with 8 and x = 30 it ends once 26 or
		// fewer positions remain.
		int x=	handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			yield return new WaitForSeconds(0);
		}	
							
					
		// Drop first, then set the speed back to 1, so the hand lets go before returning at normal
		// speed.
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
					// A used lever stays locked: dragging is off and canTake is false, and only
					// the parent's collider comes back. Otherwise the child collider turned off at
					// the start is turned back on.
					if (gameObject.name.Contains("vipuused")){
						ONLYVENDINGVIPU.transform.GetChild(0).gameObject.GetComponent<DraggableObjects>().enabled=false;
							ONLYVENDINGVIPU.transform.GetChild(0).gameObject.GetComponent<ToolFickle>().canTake=false;
														ONLYVENDINGVIPU.GetComponent<PolygonCollider2D>().enabled=true;
						}
					else if(!gameObject.name.Contains("vipuused")){
													ONLYVENDINGVIPU.transform.GetChild(0).gameObject.GetComponent<PolygonCollider2D>().enabled=true;
						}//if is or isnt the thing that is taken from sporti then let's take it from there
			
		 // The 0.45 s wait gives SplatOnFall time before its drop count is limited to 1; this
		 // object is destroyed only afterwards.
		 if(puffORhatch && puffORhatch.GetComponent<SplatOnFall>()){yield return new WaitForSeconds(0.45f); puffORhatch.GetComponent<SplatOnFall>().NumberOfDrops=1;}
		Destroy(gameObject);
	}
	/// <summary>
	/// Mode 9. Removes puffORhatch's first child, shows vipu and starts puffORhatch's animator
	/// before waiting on the trail.
	/// </summary>
	IEnumerator waitandPULL(GameObject handy){ 
		Destroy(puffORhatch.transform.GetChild(0).gameObject);
		puffORhatch.GetComponent<AudioSource>().Play();
		puffORhatch.GetComponent<Outline>().enabled=false;

			handy.GetComponent<RollBackPositions>().HowFastRollBack=14;
		if(vipu){vipu.SetActive(true);}
		
			puffORhatch.GetComponent<Animator>().enabled=true;
			
								if(PointsScript.instance.HelpIsOn)	
									{
										if(puffORhatch.GetComponent<OrderNumSohittu>() && puffORhatch == PointsScript.instance.nextKerattava)
											puffORhatch.GetComponent<OrderNumSohittu>().sohimiskerrat++;
										else if (puffORhatch.GetComponent<OrderNumberSkripti>() && puffORhatch != PointsScript.instance.nextKerattava)
											puffORhatch.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
									}
						
						
		int x=handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			yield return new WaitForSeconds(0);
		}	
					
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
			
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
			 // A StarttaaKarry on this object is started only after the hand has let go.
			 if(GetComponent<StarttaaKarry>()){GetComponent<StarttaaKarry>().aloitappa();}
		Destroy(gameObject);
	}
	/// <summary>
	/// Mode 1. Works on vipu, so vipu needs HingeJoint2D and Outline components, and puffORhatch is
	/// already set to be destroyed after 0.6 s.
	/// </summary>
	IEnumerator waitandjump(GameObject handy){
		if(puffORhatch.GetComponentInChildren<Outline>()){puffORhatch.GetComponentInChildren<Outline>().enabled=false;}
				if (vipu && vipu.gameObject.name=="Fridge_handle"){vipu.gameObject.GetComponent<Outline>().enabled=false;}
				
						if(PointsScript.instance.HelpIsOn)	
									{
									if(vipu.GetComponent<OrderNumSohittu>()&& vipu==PointsScript.instance.nextKerattava)
									vipu.GetComponent<OrderNumSohittu>().sohimiskerrat++;
									else if (vipu.GetComponent<OrderNumberSkripti>() && vipu != PointsScript.instance.nextKerattava)
										vipu.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
									}
									
										vipu.GetComponent<HingeJoint2D>().useMotor=true;
			vipu.GetComponent<Outline>().enabled=false;
						handy.GetComponent<RollBackPositions>().HowFastRollBack=14;
						// savethis is cleared here.
						savethis=null;//becomes null
        Destroy(puffORhatch.gameObject,0.6f);
		int x=handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			// With 8, puffORhatch is made active again once the count falls below x - 2, so at x -
			// 3 or lower; the loop itself ends at x - 4.
			if(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count<x-howLongHatchGetback/4){
				puffORhatch.SetActive(true);
			}
			yield return new WaitForSeconds(0);
		}	
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
		// Destroys one object named FridgeHandle(Clone) and then vipu. This method does not
		// destroy its own object.
		Destroy(GameObject.Find("FridgeHandle(Clone)"));
				
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
		Destroy(vipu);//take from sporti
		(GameObject.Find("Mug")).GetComponent<MummolaExtra>().TuhoaVanha();
		
	}
	/// <summary>
	/// Mode 3. A RopeThing target keeps its outline; other targets have the first child Outline
	/// found turned off.
	/// </summary>
	IEnumerator waitandcontinue(GameObject handy){ 
		handy.GetComponent<RollBackPositions>().HowFastRollBack=14;
		if (puffORhatch.GetComponentInChildren<Outline>() && puffORhatch.gameObject.name!="RopeThing"){puffORhatch.GetComponentInChildren<Outline>().enabled=false;}
		 if(vipu && vipu.gameObject.name=="Fridge_handle"){vipu.gameObject.GetComponent<Outline>().enabled=false;}
		if(PointsScript.instance.HelpIsOn)	
									{
									if(vipu.GetComponent<OrderNumSohittu>()&& vipu==PointsScript.instance.nextKerattava)
									vipu.GetComponent<OrderNumSohittu>().sohimiskerrat++;
									else if (vipu.GetComponent<OrderNumberSkripti>() && vipu != PointsScript.instance.nextKerattava)
										vipu.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
									}

		
			// All later steps, including the wait and destroying this object, run only when
			// puffORhatch is set.
			if (puffORhatch!=null){
			// Turns off isKinematic and enables the hinge so vipu falls or swings under physics.
			if(vipu!=null){vipu.GetComponent<Rigidbody2D>().isKinematic=false;
				vipu.GetComponent<HingeJoint2D>().enabled=true;
				
			}
				// Only targets named Baby7_shelf or RopeThing are freed as well, and they get the
				// optional Slippery and GetObjectDoingSomething calls.
				if (puffORhatch.gameObject.name=="Baby7_shelf" || puffORhatch.gameObject.name=="RopeThing"){puffORhatch.GetComponent<Rigidbody2D>().isKinematic=false;
					puffORhatch.GetComponent<HingeJoint2D>().enabled=true;
					if(puffORhatch.GetComponent<Slippery>()){puffORhatch.GetComponent<Slippery>().OUJEAAA();}
					if(puffORhatch.GetComponent<GetObjectDoingSomething>()){puffORhatch.GetComponent<GetObjectDoingSomething>().riseUp();}
				}
		if(gameObject.GetComponent<AudioSource>()){gameObject.GetComponent<AudioSource>().Play();}
		int x=handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			
			yield return new WaitForSeconds(0);
		}
					
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
		// Destroy is put off by 0.7 s so the fade below can finish first.
		Destroy(gameObject,0.7f);
			
			// Fade timing: alpha is 0.8 after 0.2 s, then drops by 0.1 every 0.05 s, reaching 0 at
			// 0.6 s, before the destroy at 0.7 s. JumpToScene left the sprite on in this mode for
			// this reason.
			if(gameObject.GetComponent<SpriteRenderer>()){
				print("WTF NYT TAAS");
				yield return new WaitForSeconds(0.2f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.8f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.7f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.6f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.5f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.4f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.3f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.2f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0.1f);
				yield return new WaitForSeconds(0.05f);
				gameObject.GetComponent<SpriteRenderer>().color= new Color(255f, 255f, 255f, 0f);
			}
				
								
				
		}
	}
	/// <summary>
	/// Mode 4. Removes puffORhatch's first child and moves its sprite to another sorting layer.
	/// </summary>
	IEnumerator waitandcontinuetwo(GameObject handy){ 
			Destroy(puffORhatch.transform.GetChild(0).gameObject);
			puffORhatch.GetComponent<SpriteRenderer>().sortingLayerID=1654695377;
		puffORhatch.GetComponent<AudioSource>().Play();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=14;
		// TONTTU and VALEKAHVA are handled only if objects with those names exist.
		if(GameObject.Find("TONTTU")){GameObject.Find("TONTTU").GetComponent<TonttuScripti>().HardToBeTonttu();}
		
		if(GameObject.Find("VALEKAHVA")){GameObject.Find("VALEKAHVA").SetActive(false);}
						
						if(vipu){vipu.SetActive(true);}
							if(PointsScript.instance.HelpIsOn)	
									{
										if(puffORhatch.GetComponent<OrderNumSohittu>() && puffORhatch == PointsScript.instance.nextKerattava)
											puffORhatch.GetComponent<OrderNumSohittu>().sohimiskerrat++;
										else if (puffORhatch.GetComponent<OrderNumberSkripti>() && puffORhatch != PointsScript.instance.nextKerattava)
											puffORhatch.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
									}
									
						// JumpToScene skipped hiding the sprite in mode 4, so it is hidden here
						// instead.
						GetComponent<SpriteRenderer>().enabled=false;//jos on pilvi
			puffORhatch.GetComponent<Animator>().enabled=true;
			puffORhatch.GetComponent<PolygonCollider2D>().enabled=false;//even if is or isnt "vipuused"
						// The flag makes aloitappa run at most once. It can only fire inside the
						// loop when howLongHatchGetback is 14 or more, because the count must be
						// below x - 5 while still above x - howLongHatchGetback/2.
						bool karrystartti=false;
		int x=handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			if(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count<x-5 && GetComponent<StarttaaKarry>() && !karrystartti)
				{karrystartti=true; GetComponent<StarttaaKarry>().aloitappa();}
			yield return new WaitForSeconds(0);
		}
					
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
		Destroy(gameObject);
		// vipu is destroyed 5 s after this object, leaving it time to play out.
		Destroy(vipu,5f);
			
				
				
	}
	/// <summary>
	/// Mode 55. Only the sound of an object named LUKKO plays here, because JumpToScene skipped
	/// puffORhatch's sound for this mode.
	/// </summary>
	IEnumerator waitandcontinuetwoIMPOSTOR(GameObject handy){ print ("EEBENPUU!");
		(GameObject.Find("LUKKO").GetComponent<AudioSource>()).Play();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=14;
		
							if(PointsScript.instance.HelpIsOn)	
									{
										if(puffORhatch.GetComponent<OrderNumSohittu>() && puffORhatch == PointsScript.instance.nextKerattava)
											puffORhatch.GetComponent<OrderNumSohittu>().sohimiskerrat++;
										else if (puffORhatch.GetComponent<OrderNumberSkripti>() && puffORhatch != PointsScript.instance.nextKerattava)
											puffORhatch.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
									}
									
						
		int x=handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			yield return new WaitForSeconds(0);
		}
					
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
		Destroy(gameObject);
			
	}
	
		/// <summary>
		/// Mode 2. The box collider goes off at once so a second grab can't start this again.
		/// </summary>
		IEnumerator waitandopen(GameObject handy){ 
		GetComponent<BoxCollider2D>().enabled=false;
		handy.GetComponent<RollBackPositions>().HowFastRollBack=21;
			// For ChairBack the outline sits on the object named Handle; for other targets it sits
			// on puffORhatch's first child.
			if(puffORhatch.GetComponentInChildren<Outline>())	{//if true, back to it
				if(puffORhatch.name!="ChairBack"){
				if(puffORhatch.gameObject.transform.GetChild(0).gameObject.GetComponent<Outline>()){
					puffORhatch.gameObject.transform.GetChild(0).gameObject.GetComponent<Outline>().enabled=false;}}
				else if(puffORhatch.name=="ChairBack" && GameObject.Find("Handle").GetComponent<Outline>()){
					GameObject.Find("Handle").GetComponent<Outline>().enabled=false;
				}
				
			}
									if(PointsScript.instance.HelpIsOn)	
									{
										if(puffORhatch.GetComponent<OrderNumSohittu>() && puffORhatch == PointsScript.instance.nextKerattava)
											puffORhatch.GetComponent<OrderNumSohittu>().sohimiskerrat++;
										else if (puffORhatch.GetComponent<OrderNumberSkripti>() && puffORhatch != PointsScript.instance.nextKerattava)
											puffORhatch.gameObject.GetComponent<OrderNumberSkripti>().Lopeta();
									}
				// Turns off isKinematic and starts the hinge motor to swing the hatch open; a
				// ChairBack also frees the Handle's body and all its constraints.
				puffORhatch.GetComponent<Rigidbody2D>().isKinematic=false;
				puffORhatch.GetComponent<HingeJoint2D>().useMotor=true;
				if(puffORhatch.name=="ChairBack"){GameObject.Find("Handle").GetComponent<Rigidbody2D>().isKinematic=false;
				GameObject.Find("Handle").GetComponent<Rigidbody2D>().constraints=RigidbodyConstraints2D.None;
				}
			int x=handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count;
					// The hatch's OpenSomethingScript, on the first child or on Handle, is marked
					// as opening for the duration.
					if(puffORhatch.name!="ChairBack"){
						puffORhatch.transform.GetChild(0).GetComponent<OpenSomethingScript>().openingthehatch=true;}
					else if(puffORhatch.name=="ChairBack"){
						GameObject.Find("Handle").GetComponent<OpenSomethingScript>().openingthehatch=true;
					}
		while(handy.GetComponent<RollBackPositions>().trailrender.centerPositions.Count>x-howLongHatchGetback/2){// how long till hatch opens
			yield return new WaitForSeconds(0);
		}
		// After the rollback, an optional GetObjectDoingSomething turns on its camera script and
		// activates its IWannaDoSomething object.
		if(GetComponent<GetObjectDoingSomething>() && GetComponent<GetObjectDoingSomething>().camerascript!=null){
				GetComponent<GetObjectDoingSomething>().camerascript.enabled=true;
				if (GetComponent<GetObjectDoingSomething>().IWannaDoSomething!=null){GetComponent<GetObjectDoingSomething>().IWannaDoSomething.SetActive(true);}}
		handy.GetComponent<RollBackPositions>().grabber.DropObject();
			handy.GetComponent<RollBackPositions>().HowFastRollBack=1;
					if(puffORhatch.name=="ChairBack"){
						GameObject.Find("Handle").GetComponent<Outline>().enabled=false;
					}
		// Destroy is put off by 1.1 s, so the code after the 1 s wait below still runs before the
		// object and this coroutine are gone.
		Destroy(gameObject,1.1f);
		
		yield return new WaitForSeconds(1f);
		// Clears the opening flag again; for ChairBack it also turns the Handle's box collider
		// back on so it can be grabbed again.
		if(puffORhatch.name!="ChairBack"){
			puffORhatch.transform.GetChild(0).GetComponent<OpenSomethingScript>().openingthehatch=false;}
		else if(puffORhatch.name=="ChairBack"){
			
						GameObject.Find("Handle").GetComponent<BoxCollider2D>().enabled=true;
						GameObject.Find("Handle").GetComponent<OpenSomethingScript>().openingthehatch=false;
					}
	}
}
