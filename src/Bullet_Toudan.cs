/*
 * A bomb launched leftward at force by its rigidbody. Passing x = -5 costs the player power and
 * leaves an explosion effect. Falling below y = -4 first just despawns it, and isDeath lets only
 * one of these branches run per spawn.
 */
using UnityEngine;

public class Bullet_Toudan : EnemyBulletData
{
	public float force;

	private bool isDeath;

	private static GameObject _Obj;

	string bulletName = "Enemy_Toudan_baozha";

	void OnEnable()
	{
		isDeath = false;

		rigidbody2D.velocity = new Vector2(-force,0);
	}

	public void FixedUpdate()
	{
		if (transform.position.x < -5f && !isDeath) 
		{
			isDeath = true;

			ParameterManager.SetPlayerHealth (-power);
				
			bulletPool.Spawn(bulletName,transform.position,Quaternion.identity);

			bulletPool.Despawn(transform);
				
		} 
		else if(transform.position.y < -4f && !isDeath)
		{
			isDeath = true;

			bulletPool.Despawn(transform);
		}
	}
}
