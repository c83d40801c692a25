/*
 * An enemy arrow that detaches from its parent when enabled and tweens in a straight line at speed
 * toward a point 4 units above the player's position at that moment, with its right axis along the
 * flight. Once past x = -4.5, it hides the arrow sprite, costs the player power a single time,
 * stops the tween and returns to the pool 2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Bullet_Dijing : EnemyBulletData
{
	public float speed;

	public SpriteRenderer jiantou;
	
	private Vector3 direction;
	
	private Vector3 playerPos;

	private bool isDeath;
	
	void OnEnable()
	{
		isDeath = false;

		jiantou.enabled = true;

		if(ParameterManager.player)
		{
			transform.parent = null;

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
		
	public void FixedUpdate()
	{
		if(transform.position.x < -4.5f && !isDeath)
		{
			jiantou.enabled = false;

			StartCoroutine(Death());
		}
	}

	IEnumerator Death()
	{
		isDeath = true;

		ParameterManager.SetPlayerHealth(-power);

		iTween.Stop(gameObject);

		yield return new WaitForSeconds(2);

		bulletPool.Despawn(transform);
	}
}
