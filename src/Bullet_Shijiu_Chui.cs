/*
 * An enemy projectile tweened in a straight line toward a point 4 units above the player's
 * position at enable time. Once past x = -5, it deals power damage a single time (guarded by
 * isDeath), stops its tween and goes back to the bullet pool. Disabling it also stops the tween.
 */
using UnityEngine;

public class Bullet_Shijiu_Chui : EnemyBulletData
{
	public float speed;

	private Vector3 direction;
	
	private Vector3 playerPos;

	private bool isDeath;

	void OnEnable()
	{
		isDeath = false;

		if(ParameterManager.player)
		{
			playerPos = ParameterManager.player.position;
			playerPos.y += 4;

			direction = playerPos - transform.position;
			direction.z = 0;
			direction = direction.normalized;
			transform.right = direction;
			
			iTween.MoveTo(gameObject,iTween.Hash("x",playerPos.x,"y",playerPos.y,"speed",speed,"easeType",iTween.EaseType.linear));	//移动
		}
	}
	
	void OnDisable() 
	{
		iTween.Stop(gameObject);
	}
		
	void FixedUpdate()
	{
		if(transform.position.x < -5f && !isDeath)
		{
			isDeath = true;

			ParameterManager.SetPlayerHealth(-power);

			iTween.Stop(gameObject);

			bulletPool.Despawn(transform);
		}
	}
}
