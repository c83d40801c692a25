/*
 * A flying enemy that moves left until x reaches 6.5, then starts its attack animation once and
 * bobs vertically between y = 2 and y = 4 at twice its move speed. Spine events drive the rest.
 * The end of "gongji_kaishi" switches to the looping "gongji_chixu", and each "gongji_chixu" event
 * drops a bullet at jiao. "siwang" despawns it after ToDeath has tweened it down toward y = -2.5.
 */
using UnityEngine;
using Spine;
using PathologicalGames;

public class Enemy_Bianfuwang : EnemyData
{
	public Transform jiao;

	private float _flySpeed;
	
	private bool isSpwan;

	private static GameObject _Obj;

	string bulletName = "Enemy_Bianfuxiaodi";

	public override void Start()
	{
		base.Start ();

		_flySpeed = moveSpeed*2;
	}
	
	public override void OnEnable()
	{
		base.OnEnable ();

		isSpwan = false;
		// The first enable leaves the animation alone, while later pooled enables restart the
		// looping "yidong".
		if (isFirst)
		{
			isFirst = false;
		}
		else
		{
			skeletAnim.state.SetAnimation(0,"yidong",true);
		}
	}
	
	public override void EnemyMove()
	{
		if (isDespawn) 
		{
			if(me.position.x > 6.5f)
			{
				//移动到player身前
				transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
				
			}
			else
			{
				if(!skeletAnim.state.ToString().Equals("gongji_kaishi") && !isSpwan)
				{
					isSpwan = true;

					skeletAnim.state.SetAnimation(0,"gongji_kaishi",false);
				}
				
				transform.Translate(Vector3.up * _flySpeed * Time.deltaTime);

				if (me.position.y > 4) 
				{
					// Reversing the sign and clamping to the bound keeps the bob between 2 and 4
					// even when one frame overshoots.
					_flySpeed = -_flySpeed;

					_Pos = me.position;
					_Pos.y = 4;
					me.position = _Pos;
				} 
				else if (me.position.y < 2) 
				{
					_flySpeed = -_flySpeed;

					_Pos = me.position;
					_Pos.y = 2;
					me.position = _Pos;
				}
			}
		}
	}
	
	public override void PlayerTrigger()
	{
	}
	
	public override void QieziTrigger()
	{
		
	}
	void AddBullet()
	{
		if( _Obj == null)
		{
			_Obj = Resources.Load("Prefabs/Enemy/" + bulletName) as GameObject;
			PrefabPool pp = new PrefabPool(_Obj.transform);
			if(!bulletPool._perPrefabPoolOptions.Contains(pp))
			{
				bulletPool._perPrefabPoolOptions.Add(pp); 
				bulletPool.CreatePrefabPool(bulletPool._perPrefabPoolOptions[bulletPool.prefabPools.Count]);
			}
		}
	}

	public override void ToDeath()
	{
		base.ToDeath();

		iTween.MoveTo(gameObject,iTween.Hash("y",-2.5f,"speed",5,"easeType",iTween.EaseType.linear));

		skeletAnim.state.SetAnimation(0,"siwang",false);
	}

	public override void Despawn()
	{
		AchievementController.GetInistance().SetEnemyKillNum(11);

		spawnPool.Despawn(transform);
	}

	public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString().Equals("gongji_kaishi")) 
		{
			skeletAnim.state.SetAnimation(0,"gongji_chixu",true);
		}
		else if(state.ToString().Equals("gongji_chixu"))
		{
			bulletPool.Spawn(bulletName,jiao.position,Quaternion.identity);
		}
		else if (state.ToString().Equals("siwang"))
		{
			Despawn();
		}
	}
}
