/*
 * A dragon-fruit weak point that crawls left at 0.5 units per second. If it is killed, it records
 * an achievement and is despawned to the "Heiyanlong" pool. If it passes x = -4 first, it damages
 * the player, clears the no-hurt flag and is despawned.
 */
using UnityEngine;
using PathologicalGames;
public class Boss_Heiyanlong_huolongguo : WeaknessData
{
	private SpawnPool pool;

	void Start ()
	{
		pool = PoolManager.Pools ["Heiyanlong"];
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		// Health is reset on each enable because the object is reused from the pool.
		healthPoint = 5000;
	}

	public override void Update ()
	{
		if (!isDespawn) {
			// A fruit killed is not also taken as reaching the house in the same frame.
			if (healthPoint <= 0) {
				ToDeath ();
				AchievementController.GetInistance ().SetEnemyOther (4, 0);
			}
			else if (transform.position.x < -4) {
				ParameterManager.SetPlayerHealth (-ParameterManager.enemy_Heiyanlong_HuolongguoPower);
				AchievementController.noHurt = false;
				ToDeath ();
			} else {
				transform.Translate (Vector3.left * 0.5f * Time.deltaTime);
			}
		}
	}

	public override void ToDeath ()
	{
		base.ToDeath ();
		pool.Despawn (transform);
	}
}
