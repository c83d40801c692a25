/*
 * Moves a pooled object along local (0.5, -1) at five times that per second and returns it to the
 * Maoniang pool once y reaches -8 or below.
 */
using UnityEngine;
using PathologicalGames;

public class Maoniang_yuqun : MonoBehaviour {
	SpawnPool spawnPool;
	Vector2 _direction;
	// Use this for initialization
	void Start () {
		_direction = new Vector2(0.5f,-1);
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Maoniang_PoolName];
	}
	void FixedUpdate () {
		if(transform.position.y > -8){
		transform.Translate (_direction * Time.deltaTime * 5);
		}else {spawnPool.Despawn(transform);}
	}
}
