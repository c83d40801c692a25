/*
 * Pooled arrow launched at force along its right axis on each enable; hits on Collider, Ground or
 * EnemyDun objects turn it to its new velocity, play a sound and spawn an impact, and after enough
 * bounces it despawns, exploding first if isBoom.
 */
using UnityEngine;
using PathologicalGames;

public class Jinglinggongshou_jian : MonoBehaviour {

	public float force;
	public bool isBoom;
	public int maxBounce; 
	private SpawnPool spawnPool;
	private int bounce;
	private bool isDespawn;
	private Vector3 _Pos;
	private Transform me;

	void Start(){
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Jinglinggongshou_PoolName];
		me = transform;
	}

	void OnEnable(){
		bounce = 0;
		isDespawn = true;
		rigidbody2D.velocity = transform.right * force;
	}

	void OnCollisionEnter2D(Collision2D col){
		if(col.transform.tag.Equals("Collider") || col.transform.tag.Equals("Ground") || col.transform.tag.Equals("EnemyDun")){
			transform.right = rigidbody2D.velocity;
			SoundManager.instance.PlayOneShot(24);
			spawnPool.Spawn("Jinglinggongshou_zhuangji",me.position , Quaternion.identity);
			// Despawns on hit maxBounce + 2: with maxBounce 2, hits one to three bounce and the
			// fourth ends it.
			if(bounce > maxBounce){
				Despawn();
			}else{
				bounce++;
			}
		}
	}

	void Despawn(){
		if(isDespawn){
			isDespawn = false;
			_Pos = me.position;
			_Pos.z = -9;
			if(isBoom){
				spawnPool.Spawn("Jinglinggongshou_Boom",transform.position , Quaternion.identity);
				SoundManager.instance.PlayOneShot(25);
			}
			spawnPool.Despawn(transform);
		}
	}
}
