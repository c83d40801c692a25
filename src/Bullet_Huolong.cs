using UnityEngine;

/// <summary>
/// Fireball that moves to 4 units above the player's position taken at spawn and sets the "Baozha"
/// trigger when it hits.
/// </summary>
public class Bullet_Huolong : EnemyBulletData
{
	public float speed;

	private Vector3 direction;
	
	private Vector3 playerPos;
	
	private Animator anim;

	private bool isDeath;

	void Awake()
	{
		anim = GetComponentInChildren<Animator> ();
	}
	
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
		}
	}

	/// <summary>
	/// Movement stops after the hit so the explosion plays where the fireball hit.
	/// </summary>
	void LateUpdate()
	{
		if (!isDeath) 
		{
			transform.position = Vector3.MoveTowards(transform.position, playerPos, speed*Time.deltaTime);
		}
	}
		
	public void FixedUpdate()
	{
		// This script never despawns the fireball; after the trigger it stays put until something
		// else removes it.
		if(transform.position.x < -5f && !isDeath)
		{
			isDeath = true;

			ParameterManager.SetPlayerHealth(-power);

			anim.SetTrigger("Baozha");
		}
	}
}
