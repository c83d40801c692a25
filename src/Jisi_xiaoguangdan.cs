using UnityEngine;
using PathologicalGames;

public class Jisi_xiaoguangdan : MonoBehaviour {
	public float speed;
	SpawnPool spawnPool;
	bool isMove;
	// Use this for initialization
	void Start ()
	{
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Jisi_PoolName];

	}
	
	// Update is called once per frame
	void  Update () {
		
		// Keeps moving along its own right axis, so the spawn rotation sets the direction.
		transform.Translate(Vector3.right*speed * Time.deltaTime);
		// The shot goes back to the pool past x = 10; it has no other exit.
		if(transform.position.x > 10)
		{
			spawnPool.Despawn(transform);
		}
	}
	

}
