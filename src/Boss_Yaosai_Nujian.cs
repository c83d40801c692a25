/*
 * A crossbow bolt aimed on enable at a point 4 units above the player, which moves straight
 * towards that point at speed. Once past x = -4.5 it damages the player and returns to the
 * "Yaosai" pool.
 */
using UnityEngine;

public class Boss_Yaosai_Nujian : MonoBehaviour
{
	public float speed;
	public SpriteRenderer jiantou;

	private Vector3 direction;
	private Vector3 playerPos;
	private PathologicalGames.SpawnPool spawnPool;
	private bool isDeath;

	void Start ()
	{
		spawnPool = PathologicalGames.PoolManager.Pools ["Yaosai"];
	}
	
	void OnEnable ()
	{
		isDeath = false;
		jiantou.enabled = true;
		// With no player, playerPos keeps its earlier value (zero on first use), and the bolt
		// heads there.
		if (ParameterManager.player) {
			playerPos = ParameterManager.player.position;
			playerPos.y += 4f;
			direction = playerPos - transform.position;
			direction.z = 0;
			direction = direction.normalized;
			transform.right = direction;
		}
	}
	
	public void FixedUpdate ()
	{
		// isDeath keeps the damage to one hit per activation. MoveTowards never overshoots
		// playerPos.
		if (transform.position.x < -4.5f && !isDeath) {
			jiantou.enabled = false;
			Death ();
		} else {
			transform.position = Vector3.MoveTowards (transform.position, playerPos, speed * Time.deltaTime);
		}
	}
	
	void Death ()
	{
		isDeath = true;
		ParameterManager.SetPlayerHealth (-ParameterManager.enemy_Yaosai_NujianPower);
		spawnPool.Despawn (transform);
	}
}
