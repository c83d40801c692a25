/*
 * Pooled projectile that is launched on each enable with a random rightward speed of 3 to 9 and an
 * upward speed of 5. After 1 to 1.5 seconds, or on touching an Enemy-tagged collider, it spawns
 * House_Jidanyan and despawns itself.
 */
using UnityEngine;

using PathologicalGames;

public class Touzhijidan : MonoBehaviour {

	public float force;
	private SpawnPool pool;
	private bool isBoom;
	
	void OnEnable () {
		isBoom = false;
		pool = ParameterManager.housePool;
		rigidbody2D.velocity = new Vector2(Random.Range(3f,9f), 5);
		Invoke("Death", Random.Range(1f, 1.5f));
	}
	
	void OnDisable () {
		// Stops a pending timer from firing on an instance that is already back in the pool.
		CancelInvoke("Death");
	}
	
	void Death () {
		// isBoom keeps a hit and the timer from both spawning the effect and despawning.
		if (!isBoom) {
			isBoom = true;
			pool.Spawn("House_Jidanyan", transform.position, Quaternion.identity);
			pool.Despawn(transform);
		}
	}
	
	public void OnTriggerEnter2D (Collider2D other) {
		if (other.tag.Equals("Enemy")) {
			Death();
		}
	}
}
