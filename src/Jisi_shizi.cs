/*
 * Holds a pooled object at y = 7 above ParameterManager.blank_Pos until Down is called. It then
 * falls at speed to y = -3.5, shows guanghuan, tilts shizi by -15 degrees and drifts left at 0.5
 * units per second. At x = -6.5 it returns to the Jisi pool and calls
 * ParameterManager.SetPlayerHealth.
 */
using UnityEngine;
using PathologicalGames;

public class Jisi_shizi : MonoBehaviour {
	public float speed ;
	public GameObject guanghuan;
	public Transform shizi;
	SpawnPool spawnPool;
	bool isDown ;
	Vector3 _Pos;
	
	void Start(){
		spawnPool = PoolManager.Pools [ParameterManager.bullet_Jisi_PoolName];
	}

	/// <summary>
	/// OnEnable undoes the landing state, so a reused instance starts with guanghuan hidden and
	/// shizi upright.
	/// </summary>
	void OnEnable () {
		isDown = false;
		guanghuan.SetActive (false);
		shizi.rotation = Quaternion.identity;
	}
	void Update () {
		if (isDown) {
			if (transform.position.y > -3.5f) {
				transform.Translate (Vector3.down * speed * Time.deltaTime);
			} else {
				if(transform.position.x > -6.5f)
				{
					guanghuan.SetActive(true);
					shizi.localEulerAngles = new Vector3(0,0,-15f);

					transform.Translate (Vector3.left*0.5f* Time.deltaTime);
				}else 
				{
					spawnPool.Despawn(transform);
					// The player is healed by 15% of the maximum health, truncated; for example,
					// a maximum of 200 heals 30.
					ParameterManager.SetPlayerHealth((int)(ParameterManager.playerHealth*0.15f));
				}

			}
		} else {
			_Pos = ParameterManager.blank_Pos;
			_Pos.y = 7;
			transform.position = _Pos;

		}
	}
	public void Down()
	{
		isDown = true;
	}
}
