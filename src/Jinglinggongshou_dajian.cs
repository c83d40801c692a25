/*
 * Pooled arrow that moves along its right axis and returns to its pool once x passes 18 or y
 * leaves ±11.
 */
using UnityEngine;
using PathologicalGames;

public class Jinglinggongshou_dajian : MonoBehaviour {

	public float speed;
	private SpawnPool spawnPool;

	void Start(){
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Jinglinggongshou_PoolName];
	}

	void FixedUpdate () {
		transform.Translate(Vector3.right * speed * Time.deltaTime);
		if(transform.position.x > 18 ||  (transform.position.y > 11 || transform.position.y < -11)){
			spawnPool.Despawn(transform);
		}
	}
}
