/*
 * A shield soldier that walks left at moveSpeed scaled by jiansuSpeed. PlayerTrigger stops it and
 * starts a non-looping attack. The "gongji" Spine event then deals power damage, spawns a blast at
 * its position and calls ToDeath. Its two shield colliders are on while it is alive and are turned
 * off in ToDeath and Despawn. QieziTrigger instead spins it away to x = 13 at a random height, and
 * the tween's completion calls ToDeath.
 */
using UnityEngine;
using PathologicalGames;
using Spine;

public class Enemy_Dunbing : EnemyData
{
	public ObjectRotate rotate;

	public Collider2D dun1;

	public Collider2D dun2;


	private SpawnPool quanjiEffect;

	string bulletName = "Boom_huoguanguanwu";

	public override void Start()
	{
		base.Start ();

		quanjiEffect = ParameterManager.superComboPool;
	}

	public override void OnEnable()
	{
		base.OnEnable ();

		// The identity resets the child's rotation after the last launch.
		transform.GetChild (0).rotation = Quaternion.identity;

		if(isFirst)
		{
			isFirst = false;
		}
		else
		{
			rotate.enabled = false;
			// On pooled reuse, this clears the spin left from an earlier launch on the rotator and
			// its first child before the soldier walks again.
			rotate.transform.eulerAngles = Vector3.zero;
			rotate.transform.GetChild(0).eulerAngles = Vector3.zero;
		
			dun1.enabled = true;
			dun2.enabled = true;

			ToMove();
		}
	}

	public override void EnemyMove()
	{
		if(isDespawn)
		{
			transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
		}
	}
	
	public override void PlayerTrigger()
	{
		isDespawn = false;

		isPlayerTrigger = true;

		ToAttack(false);
	}
	
	public override void QieziTrigger()
	{
		RemoveDebuff();
		
		isDespawn = false;
		
		rotate.enabled = true;
		
		skeletAnim.timeScale = 1;

		quanjiEffect.Spawn("House_Qieziquanji",transform.position,Quaternion.identity);
		
		iTween.MoveTo(this.gameObject,iTween.Hash("x",13F,"y",UnityEngine.Random.Range(2,20),"speed",20,"easeType",iTween.EaseType.linear,"onComplete","ToDeath"));
	}

	public override void Despawn()
	{
		AchievementController.GetInistance().SetEnemyKillNum(8);

		dun1.enabled = false;
		dun2.enabled = false;

		spawnPool.Despawn(transform);
	}

	public override void ToDeath()
	{
		base.ToDeath();
		
		dun1.enabled = false;

		dun2.enabled = false;

		skeletAnim.state.SetAnimation(0,"siwang",false);
	}

	public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString().Equals("gongji")) 
		{
			ParameterManager.SetPlayerHealth(-power);

			bulletPool.Spawn(bulletName,me.position,Quaternion.identity);
			
			ToDeath();
		}
		else if (state.ToString().Equals("siwang"))
		{
			Despawn();
		}
	}
}
