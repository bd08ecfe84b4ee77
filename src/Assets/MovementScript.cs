/*
 * Holds the player's speed and turn values: turns rotate around Z, PowerUp adds a one-second speed
 * boost, and stop and start calls toggle movementon.
 */
using UnityEngine;
using System.Collections;

public class MovementScript : MonoBehaviour {
	public float speed;
	public float turnspeed;
	public bool movementon;
	public int saver;
	public float kertoin;
	public float kertoin1 = 1.2f;
	// Use this for initialization
	void Awake(){
		kertoin = kertoin1;
	}

	public void PowerUp(){
		StartCoroutine (MoarSpeed());
	}

	/// <summary>
	/// Overlapping boosts stack, each taking back its own 0.5 after one second, so speed returns to
	/// its base.
	/// </summary>
	public IEnumerator MoarSpeed(){
		speed = speed + 0.5f;
		yield return new WaitForSeconds (1);
		speed = speed - 0.5f;
	}

	public void TurnLeft(){
		transform.Rotate (0, 0, turnspeed * 1.2f);
	}

	public void TurnRight()
	{
        transform.Rotate(0, 0, -turnspeed * 1.2f);
    }

    public void SetVelocityZero()
    {
        movementon = false;
        GetComponent<Transform>().Translate(Vector2.zero);
    }

    public void StartTheDamnThing()
    {
        movementon = true;
        if (turnspeed != 3.5f)
        {
            turnspeed = 3.5f;
        }
    }
}
