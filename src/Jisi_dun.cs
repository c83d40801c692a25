using UnityEngine;
using PathologicalGames;

public class Jisi_dun : MonoBehaviour {

	public float speed;
	private SpawnPool spawnPool;
	// Use this for initialization
	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Jisi_PoolName];
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.right * speed * Time.deltaTime);
		if(transform.position.x > 8){
			spawnPool.Despawn(transform);
			// Tells Shoot_Jisi the shield is gone once it passes x 8.
			Shoot_Jisi.JisiDunOff();
		}
	}
}
