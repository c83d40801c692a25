/*
 * Pooled projectile that moves toward ParameterManager.blank_Pos each frame and returns to the
 * Geji pool after six seconds or, with isTrigger set, on touching ground, obstacles, enemies,
 * bosses or Huopao.
 */
using UnityEngine;
using PathologicalGames;

public class Geji_yinfu : MonoBehaviour {

	public bool isTrigger;
	public float speed;

	private SpawnPool spawnPool;
	private Vector3 pos;
	private bool isDespawn;
	private float _Time;

	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Geji_PoolName];
	}

	void OnEnable(){
		// Reset on each reuse; isDespawn also makes Despawn run once, so the sound and pool return
		// don't repeat.
		isDespawn = true;
		_Time = 0;
	}

	void Update () {
		if(isDespawn){
			_Time += Time.deltaTime;
			if(_Time > 6){
				Despawn();
			}
		
			pos = ParameterManager.blank_Pos;
			pos.z = -1;
			transform.position = Vector3.MoveTowards(transform.position, pos, speed * Time.deltaTime);
		}
	}

	void OnTriggerEnter2D(Collider2D col){
		if(isTrigger){
			if(col.tag.Equals("Ground") || col.tag.Equals("Disorder")  || col.tag.Equals("Enemy") || col.tag.Equals("Boss") || col.name.Equals("Huopao"))
			{
				Despawn();
			}
		}
	}
	void Despawn(){
		if(isDespawn){
			isDespawn = false;
			pos = transform.position;
			pos.z = -2;
			SoundManager.instance.PlayOneShot(30);
			spawnPool.Despawn(transform);
		}
	}
}
