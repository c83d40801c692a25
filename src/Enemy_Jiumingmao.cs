/*
 * An enemy that walks left and blows up when the player touches it, on QieziTrigger, or when it
 * dies. Each blow-up plays "baozha", spawns a blast, spins the child and tweens the body off to x
 * = 16. It also either spawns a replacement at the right edge or, on every eighth blow-up counted
 * across all instances, pays score and gold and resets that count. FixedUpdate returns any copy
 * that has flown past x = 15 to the pool.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Jiumingmao : EnemyData
{
	string bulletName="Boom_huoguanguanwu";

	public ObjectRotate rotate;
	SpawnPool boom;
	Transform _Tran;

	Vector3 spwanPos = new Vector3(14,-3.35f,-1f);

	/// <summary>
	/// The count is static, so all copies share it. Blow-ups 1 to 7 each spawn a replacement, and
	/// the 8th gives 100 score and a "GoldM" instead, ending the chain.
	/// </summary>
	public static int life;

	public override void Start ()
	{
		base.Start ();

		// The blast pool is looked up by name once, in Start.
		boom = PoolManager.Pools ["EnemyBullet"];
	}

	public override void OnEnable ()
	{
		base.OnEnable ();

		// The identity resets the child's rotation from the last spin.
		transform.GetChild (0).rotation = Quaternion.identity;

		if (isFirst) {
				isFirst = false;
		} else {
				rotate.enabled = false;
				ToMove ();
		}
	}

	void FixedUpdate ()
	{
		// The blow-up tween aims for x = 16, so passing 15 marks the end of the flight. The
		// collider is turned off and the tween stopped before the enemy returns to the pool.
		if (transform.position.x > 15f) {
			collider2D.enabled = false;
			iTween.Stop (gameObject);
			Despawn();
		}
	}

	public override void EnemyMove ()
	{
		if (isDespawn) {
				transform.Translate (Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
		}
	}

	public override void PlayerTrigger ()
	{
		RemoveDebuff ();
		// Clearing isDespawn stops EnemyMove's walk, so only the blow-up tween moves the enemy.
		isDespawn = false;
        isPlayerTrigger = true;

		ParameterManager.SetPlayerHealth (-power);
		AchievementController.noHurt = false;
		BlowUp ();

	}
	
	public override void QieziTrigger ()
	{ 
        BlowUp();
	}

    /// <summary>
    /// This override is left empty. Any reward comes from BlowUp's eighth-life branch.
    /// </summary>
    public override void ScoreAndGold()
    {
    }

	public void BlowUp(){
		isDespawn = false;
		skeletAnim.state.SetAnimation(0, "baozha", false);

		rotate.enabled = true;

		skeletAnim.timeScale = 1f;

		_Pos = me.position;
		_Pos.y += 1;

		life++;

		ParameterManager.SetComb (BattleControll.combo);

		if (life >= 8) {
			ParameterManager.SetGameScore(100);
			goldPool.Spawn("GoldM", _Pos, Quaternion.identity);		
			life = 0;
		} else {
			// The replacement appears at spwanPos (14, -3.35, -1) and is given this enemy's
			// spawnPool so it can despawn itself later.
			_Tran = spawnPool.Spawn ("Enemy_Jiumingmao", spwanPos, Quaternion.identity);
            _Tran.GetComponent<EnemyData>().spawnPool = spawnPool;
		}

		boom.Spawn (bulletName, transform.position, Quaternion.identity);
		// The integer Random.Range(2, 20) excludes 20, so the exit height is a whole number from 2
		// to 19.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 16, "y", Random.Range (2, 20), "speed", 10, "easeType", iTween.EaseType.linear));
	}

	public override void Despawn ()
	{
		spawnPool.Despawn (transform);
	}

	public override void ToDeath ()
	{
		base.ToDeath ();
		BlowUp ();
	}

	public override void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
	}
}
