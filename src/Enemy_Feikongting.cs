/*
 * An airship enemy that flies left to a stop x between 2 and 5, chosen again on each enable. Each
 * "gongji" Spine event alternates between the two gun ports, spawns a Bullet_Feikongting missile
 * and copies this enemy's power into it. ToDeath tweens it down toward y = -2.5 and plays
 * "siwang", whose event despawns it.
 */
using UnityEngine;
using System;
using Spine;
using PathologicalGames;

public class Enemy_Feikongting : EnemyData
{
	public Transform paokou1;

	public Transform paokou2;

	private float endPos;

	private bool shootSelect;

	private Vector3 shootPos;

	private static GameObject _Obj;

	private Transform bullet;
	
	private Bullet_Feikongting bulletScript;

	string bulletName = "Bullet_Feikongting_daodan";

	public override void OnEnable()
	{
		base.OnEnable ();

		endPos = UnityEngine.Random.Range (2f,5f);

		if (isFirst) 
		{
			isFirst = false;
		}
		else
		{
			ToMove();
		}
	}
	
	public override void EnemyMove()
	{
		if (isDespawn)
		{
			if(skeletAnim.timeScale != 0)
			{
				// The ship stops advancing at endPos. It calls ToAttack on every step while x is 5
				// or less and ToMove while x is right of 5.
				if(transform.position.x > endPos)
				{
					transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
				}
				
				if(transform.position.x > 5)
				{
					//脱战执行开始位置
					ToMove();
				}
				else
				{
					//战斗
					ToAttack(true);
				}	
			}
		}
	}
	
	void AddBullet()
	{
		if( _Obj == null)
		{
			_Obj = Resources.Load("Prefabs/Enemy/" + bulletName) as GameObject;
			PrefabPool pp = new PrefabPool(_Obj.transform);

			bulletPool._perPrefabPoolOptions.Add(pp); 
			bulletPool.CreatePrefabPool(bulletPool._perPrefabPoolOptions[bulletPool.prefabPools.Count]);
		}
	}

	public override void ToDeath()
	{
		base.ToDeath();
		
		jiansuTime = 0;

		iTween.MoveTo(gameObject,iTween.Hash("y",-2.5f,"speed",5,"easeType",iTween.EaseType.linear));

		skeletAnim.state.SetAnimation(0,"siwang",false);
	}
	
	public override void Despawn()
	{
		iTween.Stop(gameObject);

		AchievementController.GetInistance().SetEnemyKillNum(12);

		spawnPool.Despawn(transform);
	}
	
	public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{

		if (state.ToString().Equals("gongji")) 
		{
			// shootSelect flips with every shot, so the ports alternate. Because the field starts
			// false, the first shot after creation comes from paokou2.
			if(shootSelect)
			{
				shootPos = paokou1.position;

				shootSelect = false;
			}
			else
			{
				shootPos = paokou2.position;

				shootSelect = true;
			}
			
			bullet = bulletPool.Spawn(bulletName,shootPos,Quaternion.identity);
			
			bulletScript = bullet.GetComponentInChildren<Bullet_Feikongting>();

			bulletScript.power = power;
		}
		else if (state.ToString().Equals("siwang"))
		{
			Despawn();
		}
	}
	
	public override void PlayerTrigger()
	{
		if(ParameterManager.isJisiDun)
		{
			ToDeath();
		}
	}
	
	public override void QieziTrigger()
	{
		
	}
}
