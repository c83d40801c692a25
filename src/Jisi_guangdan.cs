/*
 * Pooled orb that, until Move is called, keeps its right axis aimed at ParameterManager.blank_Pos,
 * then flies along it and returns to the pool past x 10.
 */
using UnityEngine;
using PathologicalGames;

public class Jisi_guangdan : MonoBehaviour {

	public float speed;
	private SpawnPool spawnPool;

	private bool isMove;
	private Vector3 inputPos;
	private Vector3 objPos;
	private Vector3 direction;

	private Vector3 _Pos;
	private Transform _Obj;
	private int guangdanNum;

	void Start(){
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Jisi_PoolName];
	}

	void OnEnable(){
		isMove = false;
		guangdanNum = 1;
	}

	void Update () {
		if(isMove){
			transform.Translate(Vector3.right * speed * Time.deltaTime);
		}else{
			inputPos = ParameterManager.blank_Pos;
			objPos = transform.position;
			direction = inputPos - objPos;
			direction.z = 0;
			direction = direction.normalized;
			transform.right = direction;
		}
		if(transform.position.x > 10){
			spawnPool.Despawn(transform);
		}
	}

	public void Move () {
		isMove = true;
	}

	void OnTriggerExit2D (Collider2D col) {
		// Each enemy it leaves, up to four, spawns a smaller orb behind it: with guangdanNum 1 it
		// sits 0.5 units back at scale 0.9, with 4 it is 2 units back at scale 0.6.
		if(col.tag.Equals("Enemy") && guangdanNum < 5){
			_Pos = transform.rotation * new Vector3(0.5f * guangdanNum , 0,0);
			_Obj = spawnPool.Spawn("Jisi_xiaoguangdan" , transform.position - _Pos, transform.rotation);
			_Obj.localScale  = Vector3.one * (1 - 0.1f * guangdanNum);
			guangdanNum ++;
		}
	}
}
