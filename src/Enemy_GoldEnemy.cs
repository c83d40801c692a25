/*
 * A bonus enemy that tweens to x = 1 at 0.5 units per second and then loops "shoujing". That
 * animation's Spine event switches it to "taopao" and tweens it to x = 11, where GameEnd stops it
 * and returns it to the "Enemy" pool. Half a second after each enable, it spawns nine random
 * variants, numbered 1 to 3, into the "GoldEnemy" pool.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy_GoldEnemy : MonoBehaviour
{

	public SkeletonAnimation anim;

	private SpawnPool huowuPool;

	private SpawnPool enemyPool;

	private bool isPause;

	// Use this for initialization
	void Start ()
	{
		huowuPool = PoolManager.Pools ["GoldEnemy"];

		enemyPool = PoolManager.Pools ["Enemy"];

		anim.state.Event += new Spine.AnimationState.EventDelegate (Spine_Event);
	}

	void OnEnable ()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",1,"speed",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","Taopao"));

		isPause = false;

		Invoke ("Init", 0.5f);
	}

	void OnDisable ()
	{
		iTween.Stop(gameObject);

		CancelInvoke ("Init");
	}

	void FixedUpdate()
	{
		//暂停处理

		if (ParameterManager.isTimeStop)
		{
			// isPause makes the pause and the resume act once per change of the global time stop,
			// not on every step.
			if(!isPause)
			{
				isPause = true;
				
				iTween.Pause(gameObject);

				anim.timeScale = 0;
			}
		}
		else if (isPause)
		{
			isPause = false;
			
			iTween.Resume(gameObject);

			anim.timeScale = 1;
		}

	}

	void Init ()
	{
		for (int i = 0; i < 9; i++) 
		{
			huowuPool.Spawn("GoldEnemy_Huowu" + UnityEngine.Random.Range(1,4).ToString(),huowuPool.transform.position,Quaternion.identity);
		}
	}

	void Taopao ()
	{
		anim.state.SetAnimation (0, "shoujing", true);
	}

	void GameEnd ()
	{
		iTween.Stop (gameObject);

		enemyPool.Despawn (transform);	
	}

	void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString ().Equals ("shoujing")) 
		{
			anim.state.SetAnimation (0, "taopao", true);

			iTween.MoveTo(gameObject,iTween.Hash("x",11,"speed",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","GameEnd"));
		}
	}
}
