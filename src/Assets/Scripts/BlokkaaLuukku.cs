/*
 * Keeps the paikoillaan flag of an object named Kiila true while it stays inside this trigger, and
 * clears it when it leaves.
 */
using UnityEngine;

public class BlokkaaLuukku : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D collision) {
        if (collision.gameObject.name == "Kiila") collision.gameObject.GetComponent<Kiilaskripti>().paikoillaan = true;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Kiila") collision.gameObject.GetComponent<Kiilaskripti>().paikoillaan = false;
    }
}
