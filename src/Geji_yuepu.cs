/*
 * Pooled projectile that slides right at time units per second in FixedUpdate and returns to the
 * Geji pool once x reaches 8.
 */
using UnityEngine;
using PathologicalGames;

public class Geji_yuepu : MonoBehaviour {

	public float time;

	private SpawnPool spawnPool;
	private bool isDespawn;

	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Geji_PoolName];
	}

	void OnEnable(){
		isDespawn = true;
	}

	void FixedUpdate () {
		if(transform.position.x < 8){
			transform.Translate(Vector3.right * time * Time.deltaTime);
		}else{
			Despawn();
		}
	}

	void Despawn(){
		if(isDespawn){
			isDespawn = false;
			spawnPool.Despawn(transform);
		}
	}
}
