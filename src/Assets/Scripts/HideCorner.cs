/*
 * Fades a corner label and a page sprite out as the player comes near the first child of
 * "Collectibles", in every scene except "Huvipuisto2", "Holidays3" and "Work2". Each physics step
 * it finds the player and the corner if they are not set yet, then reads and writes the player's
 * RollBackPositions. pagepage is the sprite being faded, and letsrock and deathrollingback decide
 * whether the fade may run.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideCorner : MonoBehaviour
{
    public GameObject playeri;

    public GameObject corneri;

    public float dd;

    public bool corneriON = true;

    void FixedUpdate()
    {

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Huvipuisto2" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Holidays3" && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Work2")
        {

            // The lookups run again on every step until they succeed, so a player or collectibles
            // object that appears later is still picked up.
            if (playeri == null) 
            {
                if (GameObject.FindGameObjectWithTag("Player")) 
                {
                    playeri = GameObject.FindGameObjectWithTag("Player");
                }
            }

            // tutki jos LastPage enmpy, kerro et se on vissijuttu
            if (playeri != null && playeri.GetComponent<RollBackPositions>().pagepage == null)
            {
                // The fallback page is the first SpriteRenderer under the main camera. Later steps
                // read pagepage's Animator and SpriteRenderer, so it has to be set by then.
                playeri.GetComponent<RollBackPositions>().pagepage = Camera.main.GetComponentInChildren<SpriteRenderer>().gameObject;
            }

            if (corneri == null)
            {
                if (GameObject.Find("Collectibles"))
                {
                    corneri = GameObject.Find("Collectibles").transform.GetChild(0).gameObject;
                }
            }

            if (corneri != null && playeri != null)
            {

                dd = Vector2.Distance(corneri.transform.position, playeri.transform.position);

                // Alpha is dd/2. At 1 unit that is 0.5, and from 2 units onward it is 1 or more,
                // so the visible fade happens only close to the corner. The Animator stays off
                // while the colors are driven by distance.
                if (dd < 5 && playeri.GetComponent<RollBackPositions>().letsrock && !playeri.GetComponent<RollBackPositions>().deathrollingback && corneriON)
                {
                    playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().enabled = false;
                    corneri.GetComponent<Text>().color = new Color(0, 0, 0, dd / 2);
                    playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, dd / 2);

                }
                else if (dd >= 5 && !playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().enabled)
                {
                    playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().enabled = true;
                }

                // During a death rollback the page's Animator is switched back on, even when the
                // player is close.
                if (playeri.GetComponent<RollBackPositions>().deathrollingback && !playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().enabled)
                {
                    playeri.GetComponent<RollBackPositions>().pagepage.GetComponent<Animator>().enabled = true;
                }

            }
        }
    }
}
