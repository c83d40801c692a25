/*
 * Pooled bullet that flies along its right axis; leaving the area (x above 8.5 or y beyond ±5.3)
 * or hitting a ground, obstacle, enemy, boss or Huopao collider spawns a Huoqiangshou_baodian
 * effect and returns it to the pool.
 */
using UnityEngine;
using PathologicalGames;

public class Huoqiangshou_zidan : MonoBehaviour {

	public float speed;
	private Vector3 pos;
	private SpawnPool spawnPool;
	private bool isDespawn;

	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Huoqiangshou_PoolName];
	}

	void OnEnable(){
		isDespawn = true;
	}

	void FixedUpdate () {
		transform.Translate(Vector3.right * speed * Time.deltaTime);
	
		if(transform.position.x > 8.5f || (transform.position.y > 5.3 || transform.position.y < -5.3)){
			Despawn();
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(col.tag.Equals("Ground")  || col.tag.Equals("Disorder")  || col.tag.Equals("Enemy") || col.tag.Equals("Boss") || col.name.Equals("Huopao")){
			SoundManager.instance.PlayOneShot(16);
			Despawn();
		}
	}
	void Despawn(){
		// Once per spawn, even if a hit and the bounds check both fire.
		if(isDespawn){
			isDespawn = false;
			pos = transform.position;
			pos.z = -2;
			spawnPool.Spawn("Huoqiangshou_baodian", pos, Quaternion.identity);
			spawnPool.Despawn(transform);
		}
	}
}
