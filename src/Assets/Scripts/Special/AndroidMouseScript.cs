/*
 * Each frame the touches still on the screen are sorted into zones, and the result is written into
 * the assigned RollBackPositions as its grab flag and direction string; Retry only raises that
 * object's retryretry flag.
 */
using UnityEngine;

// Kosketusohjaus: ruudun vasen reuna kääntää vasemmalle, oikea oikealle, molemmat yhtä aikaa = tartu (kuten Z).
// Yläreunan nappirivin kosketus ei ohjaa eikä käynnistä kenttää ("DAMN").
public class AndroidMouseScript : MonoBehaviour
{
    public RollBackPositions rollbackpositions;

    void Update()
    {
        // Until a RollBackPositions is assigned nothing is written, so direction and grab keep
        // whatever values they had.
        if (rollbackpositions == null)
        {
            return;
        }

        bool vasen = false;
        bool oikea = false;
        bool napit = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch kosketus = Input.GetTouch(i);
            // Skipping lifted fingers means that releasing a side stops the turn in the same
            // frame.
            if (kosketus.phase == TouchPhase.Ended || kosketus.phase == TouchPhase.Canceled)
            {
                continue;
            }
            // The top band is tested first, so a touch there never counts as left or right; on a
            // screen 1080 high that is y above 918. Touches in the middle third of the width match
            // no zone and are ignored.
            if (kosketus.position.y > Screen.height * 0.85f)
            {
                napit = true;
            }
            else if (kosketus.position.x < Screen.width / 3f)
            {
                vasen = true;
            }
            else if (kosketus.position.x > Screen.width * 2f / 3f)
            {
                oikea = true;
            }
        }

        // Grab depends only on the two side zones, so it is still set while a button-row touch is
        // held.
        rollbackpositions.grabit = vasen && oikea;

        if (napit)
        {
            rollbackpositions.direction = "DAMN";
        }
        else if (vasen && !oikea)
        {
            rollbackpositions.direction = "Left";
        }
        else if (oikea && !vasen)
        {
            rollbackpositions.direction = "Right";
        }
        else
        {
            // No side, or both sides together, gives an empty direction.
            rollbackpositions.direction = string.Empty;
        }
    }

    //Retry-nappi
    public void Retry()
    {
        rollbackpositions.retryretry = true;
    }
}
