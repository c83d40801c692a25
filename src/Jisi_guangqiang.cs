/*
 * Aims a pooled projectile at ParameterManager.blank_Pos in the xy plane every frame until Move is
 * called. After that it flies along its own right axis at speed units per second and returns to
 * the Jisi bullet pool once x passes 10.
 */
using UnityEngine;
using PathologicalGames;

public class Jisi_guangqiang : MonoBehaviour {
	public float speed;
	SpawnPool spawnPool;
	bool isMove;
	Vector3 inputPos, objPos, direction;
	void Start(){
		spawnPool = PoolManager.Pools [ParameterManager.bullet_Jisi_PoolName];
	}
	/// <summary>
	/// Clearing isMove on each enable makes a reused instance aim again before it flies.
	/// </summary>
	void OnEnable () {
		isMove = false;
	}

	// Update is called once per frame
	void Update () {
		if (!isMove) {
		
			inputPos = ParameterManager.blank_Pos;
			objPos = transform.position;
			direction = inputPos - objPos;
			direction.z = 0;
			direction = direction.normalized;
			transform.right = direction;
			// A leftward direction can give a 180-degree turn about y; it is swapped for a
			// 180-degree turn about z, which also points right along -x but keeps forward on +z.
			if(transform.rotation.y == 1)
			{
				transform.rotation = new Quaternion(0,0,1,0);
			}
		} else {
			transform.Translate(Vector3.right * speed * Time.deltaTime);
			if(transform.position.x>10)
			{
				spawnPool.Despawn(transform);
			}	
		}
	}
	public void Move()
	{
		isMove = true;
	}
}
