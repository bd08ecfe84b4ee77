/*
 * When a collider named "Knife" enters this trigger, it starts topBox's destruction through its
 * DangerZone.
 */
using UnityEngine;

public class KnifeDestroysTopBox : MonoBehaviour {

    public GameObject topBox;
    void OnTriggerEnter2D(Collider2D knife)
    {
        if(knife.gameObject.name == "Knife")
        {
            print("Knife");
            topBox.GetComponent<DangerZone>().StartDestruction();
        }
    }
}
