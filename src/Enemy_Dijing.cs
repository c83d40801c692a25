/*
 * A ground enemy that cycles between attacking and retreating. It walks in from the right, and
 * when it enters x 6 to 8 it starts attacking and slows to half speed. Below x = -2 it turns and
 * retreats right at double speed until it is back above 6, where it attacks again. Each "gongji"
 * Spine event fires an arrow from shePos through EnemyBulletSpawn, and "siwang" despawns it.
 * QieziTrigger sends it spinning off to x = 13, and the tween's completion calls ToDeath.
 */
using UnityEngine;
using System;
using Spine;
using PathologicalGames;

public class Enemy_Dijing : EnemyData
{
	public ObjectRotate rotate;

	public Transform shePos;

	private SpawnPool quanjiEffect;

	private bool isAttack;

	private float _Speed;

	private static GameObject _Obj;

	string bulletName = "Bullet_Dijing_jian";

	public override void Start()
	{
		base.Start ();

		quanjiEffect = ParameterManager.superComboPool;
	}
	
	public override void OnEnable()
	{
		base.OnEnable ();

		_Speed = 1;

		isAttack = false;

		if(isFirst)
		{
			isFirst = false;
		}
		else
		{
			rotate.enabled = false;
		
			ToMove();
		}
	}
	
	public override void PlayerTrigger()
	{
		if(ParameterManager.isJisiDun)
		{
			Despawn ();
		}
	}
	
	public override void QieziTrigger()
	{
		RemoveDebuff();
		
		isDespawn = false;
		
		rotate.enabled = true;

		quanjiEffect.Spawn("Qiezi_quanji",me.position,Quaternion.identity);
		
		// Random.Range with int arguments gives a target y from 2 to 19.
		iTween.MoveTo(this.gameObject,iTween.Hash("x",13F,"y",UnityEngine.Random.Range(2,20),"speed",20,"easeType",iTween.EaseType.linear,"onComplete","ToDeath"));
	}
	
	public override void EnemyMove()
	{
		if(isDespawn)
		{
			if(skeletAnim.timeScale != 0)
			{
				// _Speed sets direction and pace: 1 walking in, 0.5 while attacking, and -2
				// (rightward, doubled) while retreating.
				me.Translate(Vector3.left * moveSpeed * _Speed * jiansuSpeed * Time.deltaTime);

				if(me.position.x < 8)
				{
					if(me.position.x < -2 && isAttack)
					{
						//反方向，返回
						isAttack = false;
						
						skeletAnim.transform.eulerAngles = new Vector3(0,180,0);

						_Speed = -2;

						ToMove();
					}
					else if (me.position.x > 6 && !isAttack)
					{
						//正方向，攻击
						isAttack = true;

						_Speed = 0.5f;
	
						skeletAnim.transform.eulerAngles = new Vector3(0,0,0);

						ToAttack(true);
					}
				}
			}
			else
			{
				// While the skeleton is frozen, the enemy only drifts left at plain moveSpeed, and
				// none of the turn or attack checks run.
				me.Translate(Vector3.left * moveSpeed * Time.deltaTime);
			}
		}
	}

	public override void Despawn()
	{
		AchievementController.GetInistance().SetEnemyKillNum(2);

		spawnPool.Despawn(me);
	}

	public override void ToDeath()
	{
		base.ToDeath();
		
		skeletAnim.state.SetAnimation(0,"siwang",false);
	}

	public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString().Equals("gongji")) 
		{
			EnemyBulletSpawn.SpwanBullet(bulletName,shePos.position,power);
		}
		else if (state.ToString().Equals("siwang"))
		{
			Despawn();
		}
	}

}
