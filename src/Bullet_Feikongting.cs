/*
 * A missile that carries its own health through WeaknessData, reset to 50 on each enable. On
 * enable it snaps back to its parent's origin and aims the bullet child at a point 4 units above
 * the player. Each physics step moves the child along that heading until it passes x = -5, where
 * the missile dies, returns the child to the pool and costs the player power.
 */
using UnityEngine;
using PathologicalGames;

public class Bullet_Feikongting : WeaknessData
{
	public float speed;
	
	public Transform bullet;

	public int power;
	
	private Vector3 direction;
	
	private Vector3 playerPos;

	private SpawnPool pool;

	void Start()
	{
		pool = PoolManager.Pools["EnemyBullet"];
	}

	public override void OnEnable()
	{
		base.OnEnable ();

		healthPoint = 50;

		transform.localPosition = Vector3.zero;
		
		if(ParameterManager.player)
		{
			playerPos = ParameterManager.player.position;
			playerPos.y += 4;

			direction =  playerPos - bullet.position;
			direction.z = 0;
			direction = direction.normalized;
			bullet.right = direction;
		}
	}
	
	void FixedUpdate()
	{
		if(!isDespawn)
		{
			// Translate works in the missile's own space, where right is aimed at the target.
			bullet.Translate(Vector3.right * speed * Time.deltaTime);
			
			if(bullet.position.x < -5f)
			{
				ToDeath();

				ParameterManager.SetPlayerHealth(-power);
			}
		}
	}

	public override void ToDeath()
	{
		base.ToDeath();
		
		pool.Despawn(bullet);
	}
}
