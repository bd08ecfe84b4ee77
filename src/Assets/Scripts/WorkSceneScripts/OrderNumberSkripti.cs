/*
 * Each frame this component watches flags that other components on the same object raise, and
 * judges whether the object was handled in its turn. The current turn is the object held in
 * PointsScript.instance.nextKerattava. An event on the object whose turn it is calls LaskeUusiks,
 * which passes the count on to PointsScript.LaskeUudet, and often disables this component. An
 * event on any other object calls Lopeta, which ends the numbered task for every object in
 * PointsScript.instance.numeroitavat.
 */
using UnityEngine;

public class OrderNumberSkripti : MonoBehaviour {

	GameObject playeri;
	/// <summary>
	/// Set only by Lopeta; once true, Update does nothing for this object even if the component is
	/// enabled again.
	/// </summary>
	bool turnoff;
	
	/// <summary>
	/// How many hits the object takes; the hit checks below handle the values 1, 2 and 3.
	/// </summary>
	public int monestikoMax;

    /// <summary>
    /// Compared with PointsScript.instance.nextLaskuri in the ExceptionScriptHelpille branch, and
    /// with 2 and 8 in the HuviPisteet branch.
    /// </summary>
    public int pariorderi = 99;
    public int pariorderi2 = -50;
    public int pariorderi3 = -50;
	
	// Update is called once per frame
	void Update () {

        if (!turnoff)
        {
            // ETSI PLAYER
            if (GameObject.FindGameObjectWithTag("Player"))
            {
                // When no Player-tagged object exists, playeri keeps whatever value it held
                // before.
                playeri = GameObject.FindGameObjectWithTag("Player");
            }
            // Hit checks run only after at least one hit, and never for objects tagged Pullo or
            // NotYetPullo.
            if (gameObject.tag != "Pullo" && gameObject.tag != "NotYetPullo" && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat>0)
            {
                if (gameObject == PointsScript.instance.nextKerattava && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat == monestikoMax && monestikoMax == 1)
                {
                    //Pallo sohittu oikean monen kerran
                    LaskeUusiks();
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                }

                // Multi-hit objects also need the player to be grabbing this object while
                // RollBackPositions.rollingback is true. With monestikoMax 2, hit 1 counts without
                // disabling and hit 2 counts and disables. With 3, hits 1 and 2 count and hit 3
                // counts and disables.
                if (gameObject == PointsScript.instance.nextKerattava && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && monestikoMax == 2 && playeri.GetComponent<HandCollide>().GrabThisObject == gameObject && playeri.GetComponent<RollBackPositions>().rollingback)
                {
                    //Pallo 1
                    LaskeUusiks();
                }
                else if (gameObject == PointsScript.instance.nextKerattava && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat == monestikoMax && monestikoMax == 2 && playeri.GetComponent<HandCollide>().GrabThisObject == gameObject && playeri.GetComponent<RollBackPositions>().rollingback)
                {
                    //Pallo 2
                    LaskeUusiks();
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                }


                if (gameObject == PointsScript.instance.nextKerattava && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 1 && monestikoMax == 3 && playeri.GetComponent<HandCollide>().GrabThisObject == gameObject && playeri.GetComponent<RollBackPositions>().rollingback)
                {
                    //Pallo 1
                    LaskeUusiks();
                }
                else if (gameObject == PointsScript.instance.nextKerattava && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat == 2 && monestikoMax == 3 && playeri.GetComponent<HandCollide>().GrabThisObject == gameObject && playeri.GetComponent<RollBackPositions>().rollingback)
                {
                    //Pallo 2
                    LaskeUusiks();
                }
                else if (gameObject == PointsScript.instance.nextKerattava && gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat == monestikoMax && monestikoMax == 3 && playeri.GetComponent<HandCollide>().GrabThisObject == gameObject && playeri.GetComponent<RollBackPositions>().rollingback)
                {
                    //Pallo 3
                    LaskeUusiks();
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                }

                // For example, a fourth hit with monestikoMax 3 ends the task whatever the turn.
                if (gameObject.GetComponent<OrderNumSohittu>().sohimiskerrat > monestikoMax)
                {
                    print("Lopetetettud");
                    //palloa lyöty useammin kuin sallittu
                    Lopeta();
                }
            }
            //Jos grabbasi minkä tahansa pullon kesken numerotehtävän, elikkä EPÄONNISTUI
            if (playeri && playeri.GetComponent<HandCollide>().GrabThisObject != null && playeri.GetComponent<HandCollide>().GrabThisObject.tag == "Pullo")
            {
                // Grabbing a Pullo while this object holds the turn only disables this component
                // and erases the indicator, with no LaskeUusiks. On any other object it ends the
                // whole task.
                if (gameObject == PointsScript.instance.nextKerattava)
                {
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                    PointsScript.instance.IndicatorErase();
                }
                else
                {
                    Lopeta();
                }
            }
            //Jos collectedForNumbers on true
            if (gameObject.GetComponentInChildren<CollectScript>() && gameObject.GetComponentInChildren<CollectScript>().collectedForNumbers)
            {
                if (gameObject == PointsScript.instance.nextKerattava)
                {
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                    LaskeUusiks();
                }
                else
                {
                    Lopeta();
                }
            }
            
            //jos DangerZone tuhoaa itsensä
            if (gameObject.GetComponent<DangerZone>() && gameObject.GetComponent<DangerZone>().destroyingItself)
            {
                // The flag is cleared first so that one self-destruction is handled once. This
                // branch counts without disabling the component.
                gameObject.GetComponent<DangerZone>().destroyingItself = false;
                if (gameObject == PointsScript.instance.nextKerattava)
                {
                    LaskeUusiks();
                }
                else
                {
                    print("WTF!");
                    Lopeta();
                }
            }
            //rengas-ilmestys
            if (gameObject.GetComponent<RengasIlmestys>() && gameObject.GetComponent<RengasIlmestys>().onnimannijamatikka)
            {
                // Consumed the same way as the DangerZone flag, so each raise is handled once.
                gameObject.GetComponent<RengasIlmestys>().onnimannijamatikka = false;
                if (gameObject == PointsScript.instance.nextKerattava)
                {
                    LaskeUusiks();
                }
                else
                {
                    Lopeta();
                }
            }
            if (gameObject.GetComponent<ExceptionScriptHelpille>() && gameObject.GetComponent<ExceptionScriptHelpille>().TAPAHTUU)
            {
                gameObject.GetComponent<ExceptionScriptHelpille>().TAPAHTUU = false;
                // Set when the scene-specific branch has already counted this event, so the
                // general branch below does not count it a second time.
                bool laskettu = false;
                // In these five scenes the holder of the turn is counted here and the component
                // stays enabled.
                if (playeri.GetComponent<HandCollide>().nameofscene == "Party1" || playeri.GetComponent<HandCollide>().nameofscene == "Holidays1"|| playeri.GetComponent<HandCollide>().nameofscene == "Holidays2" || playeri.GetComponent<HandCollide>().nameofscene == "Work1" || playeri.GetComponent<HandCollide>().nameofscene == "Work3")
                {
                    if (gameObject == PointsScript.instance.nextKerattava)
                    {
                        LaskeUusiks();
                        laskettu = true;
                    }
                }
                
                // Trace: in Party1 or Holidays2, a non-holder whose pariorderi differs from
                // nextLaskuri is ignored, and ends the task only when they match. In a scene
                // outside the list, the holder counts and is disabled, and a non-holder ends the
                // task.
                if (!laskettu && !((playeri.GetComponent<HandCollide>().nameofscene == "Party1" || playeri.GetComponent<HandCollide>().nameofscene == "Holidays2") && pariorderi != PointsScript.instance.nextLaskuri))
                {
                    if (gameObject == PointsScript.instance.nextKerattava)
                    {
                        LaskeUusiks();
                        gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                    }
                    else
                    {
                        Lopeta();
                    }
                }
            }
            //huviVessa
            if (gameObject.GetComponent<HuviPisteet>() && gameObject.GetComponent<HuviPisteet>().givePointsJuuJuu)
            {
                gameObject.GetComponent<HuviPisteet>().givePointsJuuJuu = false;
                // Only objects whose pariorderi is 2 or 8 count here; the flag is consumed either
                // way, and a non-holder never ends the task through this branch.
                if (gameObject == PointsScript.instance.nextKerattava && pariorderi == 2)
                {
                    LaskeUusiks();
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                }
                else if (gameObject == PointsScript.instance.nextKerattava && pariorderi == 8)
                {
                    LaskeUusiks();
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                }
            }

            //breakthis with ball
            if (gameObject.GetComponent<BreakThisWithBallTouch>() && !gameObject.GetComponent<BreakThisWithBallTouch>().breakingbad)
            {
                // Fires on the first frame breakingbad is false, then sets it true so it does not
                // fire again while it stays true.
                gameObject.GetComponent<BreakThisWithBallTouch>().breakingbad = true;
                if (gameObject == PointsScript.instance.nextKerattava)
                {
                    LaskeUusiks();
                    gameObject.GetComponent<OrderNumberSkripti>().enabled = false;
                }
                else
                {
                    Lopeta();
                }
            }
        }
	}
	
	
	void LaskeUusiks()
	{
		PointsScript.instance.LaskeUudet();
	}

    /// <summary>
    /// Ends the task for all numbered objects: the indicator is erased, help is switched off and
    /// the turn is cleared.
    /// </summary>
    public void Lopeta()
	{
		PointsScript.instance.IndicatorErase();
		turnoff = true;
		PointsScript.instance.HelpIsOn = false;
		PointsScript.instance.nextKerattava = null;
		// Each non-null entry has its OrderNumberSkripti disabled, if it has one, and is then set
		// to null. The array keeps its length but holds only nulls.
		for ( int i=0; i<PointsScript.instance.numeroitavat.Length; i++)
		{
			if (PointsScript.instance.numeroitavat[i])
			{
				if (PointsScript.instance.numeroitavat[i].GetComponent<OrderNumberSkripti>())
				{
					PointsScript.instance.numeroitavat[i].GetComponent<OrderNumberSkripti>().enabled = false;
				}
				PointsScript.instance.numeroitavat[i] = null;
			}
		}
	}
}
