/*
 * A thrown stone whose leftward speed grows with its distance from the player, 0.8 per unit, plus
 * an upward force. Past x = -5 it damages the player, spawns a smoke effect and despawns.
 * isDespawn is set true on enable and false on the first hit, so the damage lands once per spawn.
 */
using UnityEngine;

public class Bullet_Toushi_shitou : EnemyBulletData
{
	public float force;

	private float _Distance;

	private bool isDespawn;

	private Vector3 _Pos;

	private Vector3 rotation;

	string bulletName = "Boom_yanwu";

	void OnEnable()
	{
		transform.eulerAngles = Vector3.zero;

		isDespawn = true;

		if (ParameterManager.player)
		{
			_Distance = Vector3.Distance(transform.position,ParameterManager.player.position);
		
			rigidbody2D.velocity = new Vector2(-_Distance*0.8f,force);
		}
	}
	
	void FixedUpdate()
	{
		if(transform.position.x < -5)
		{
			Despawn();
		}
	}
	
	void Despawn()
	{
		if(isDespawn)
		{
			isDespawn = false;

			ParameterManager.SetPlayerHealth(-power);

			bulletPool.Spawn(bulletName,transform.position,Quaternion.identity);

			bulletPool.Despawn(transform);
		}
	}
}
