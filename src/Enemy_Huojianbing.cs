/*
 * A rocket soldier that appears at a random y between -1.65 and 1.65 and shows a warning for 3
 * seconds while standing still. After that it flies left at the speed from its enemy data.
 * PlayerTrigger costs the player power and calls ToDeath, which leaves a blast effect and plays
 * "siwang"; that animation's Spine event despawns it.
 */
using UnityEngine;
using Spine;
using PathologicalGames;

public class Enemy_Huojianbing : EnemyData
{
	public GameObject warning;

	string bulletName = "Boom_huoguanguanwu";

	public override void OnEnable()
	{
		base.OnEnable ();

		//y轴坐标
		_Pos = me.position;
		_Pos.y = Random.Range(-1.65f, 1.65f);
		me.position = _Pos;

		//不移动，警告，3秒后警告消失开始移动
		moveSpeed = 0;
		Invoke("StartMove", 3);
		warning.SetActive(true);

		if (isFirst)
		{
			isFirst = false;
		}
		else
		{
			ToMove();
		}
	}

	void StartMove()
	{
		warning.SetActive(false);

		// This restores the speed that OnEnable zeroed, taken from the table entry for enemyID.
		moveSpeed = ParameterManager.enemydatas [enemyID].speed;
	}

	public override void EnemyMove()
	{
		if(isDespawn)
		{
			if(skeletAnim.timeScale != 0)
			{
				//移动到player身前
				transform.Translate(Vector3.left * moveSpeed *jiansuSpeed * Time.deltaTime);
			}
		}
	}
	
	public override void PlayerTrigger()
	{
		isDespawn = false;
		
		isPlayerTrigger = true;

		ParameterManager.SetPlayerHealth(-power);

		ToDeath();
	}
	
	public override void QieziTrigger()
	{
		
	}

	public override void ToDeath()
	{
		base.ToDeath();

		bulletPool.Spawn(bulletName,me.position,Quaternion.identity);
		skeletAnim.state.SetAnimation(0,"siwang",false);
	}

	public override void Despawn()
	{
		AchievementController.GetInistance().SetEnemyKillNum(15);

		spawnPool.Despawn(transform);
	}

	public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString().Equals("siwang"))
		{
			Despawn();
		}
	}
}
