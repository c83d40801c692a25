/*
 * A boss shell from the "Yaosai" pool that flies in an arc, hurts the player on contact and
 * bounces back once off anything else. Each enable sets its launch velocity and turns its collider
 * off for 0.4 seconds. Falling below y = -5 returns it to the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Boss_Yaosai_Paodan : MonoBehaviour {

	public float force;

	private bool isDeath;

	private bool isPeng;

	private SpawnPool pool;

	private SpawnPool bulletPool;

	private float _Distance;

	// Use this for initialization
	void Start () {
		pool = PoolManager.Pools["Yaosai"];
		bulletPool = PoolManager.Pools["EnemyBullet"];
	}

	void OnEnable()
	{
		isDeath = false;
		isPeng = false;

		_Distance = Vector3.Distance(transform.position,new Vector3(-6.5f,0,0));

		// The horizontal speed grows with the distance to (-6.5, 0, 0). From (0.5, 0) that
		// distance is 7, which gives an x velocity of -4.2.
		rigidbody2D.velocity = new Vector2(_Distance*-0.6f,force);
		
		StartCoroutine(IsTan());
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	public void FixedUpdate()
	{
		if(!isDeath)
		{
			if(transform.position.y<-5)
			{
				isDeath = true;

				pool.Despawn(transform);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.tag.Equals("Player")) 
		{			
			isDeath = true;

			ParameterManager.SetPlayerHealth(-ParameterManager.enemy_Yaosai_PaodanPower);

			bulletPool.Spawn("Boom_yanwu",transform.position,Quaternion.identity);

			AchievementController.noHurt = false;

			pool.Despawn(transform);
			
		}
		else if(col.tag.Equals("Disorder"))
		{
			bulletPool.Spawn("Boom_yanwu",transform.position,Quaternion.identity);
			
			pool.Despawn(transform);
		}
		else
		{
			Fantan ();
		}
	}

	IEnumerator IsTan()
	{
		collider2D.enabled = false;

		yield return new WaitForSeconds(0.4f);

		collider2D.enabled = true;
	}

	public void Fantan()
	{
		if (!isPeng) 
		{
			isPeng = true;

			// isPeng allows only one bounce per spawn. From the same start, the reversed x
			// velocity is 2.8.
			rigidbody2D.velocity = new Vector2(_Distance*0.4f,force);
		}
	}
}
