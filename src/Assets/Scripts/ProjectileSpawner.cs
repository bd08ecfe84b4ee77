/*
 * Spawns a projectile at the fixed point (x, y, z) every spawnspeed seconds, pushing Pushable ones
 * upward with a random force and destroying them after 15 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class ProjectileSpawner : MonoBehaviour {

	//Spawning projectile

	public Transform projectile;
	public float x, y, z;
	//spawn speed
	public float timeLeft = 1.0f;
	public float spawnspeed = 1.0f;

	public float projectileNumber = 1.0f;

	void Start () 
	
	{
		
	}
	
	void Update () 
	
	{
		timeLeft -= Time.deltaTime;

		if (timeLeft < 0)
		{
			GameObject newObject = Instantiate(projectile, new Vector3(x,y,z), Quaternion.identity).gameObject;
			timeLeft = spawnspeed;

			projectileNumber = projectileNumber + 1;




			if(newObject.tag == "Pushable")
			{

				// The int Range excludes its max, so the force is 1000 to 3499, applied along the
				// spawner's up axis.
				int projectileForceToMove = UnityEngine.Random.Range(1000, 3500);
				newObject.GetComponent<Rigidbody2D>().AddForce(transform.up * projectileForceToMove);

				Destroy(newObject, 15f);

			}


		}

		// Keeps the counter cycling 1 to 3: after a spawn takes it from 3 to 4, it is reset to 1.
		if(projectileNumber > 3)
		{
			projectileNumber = 1;
		}
		
		
	}
}
