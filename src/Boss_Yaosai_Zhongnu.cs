/*
 * A boss part that takes damage through the WeaknessData base and spawns a pair of "Yaosai" pool
 * objects at point on each "gongji" animation event. ToDeath disables its collider and plays
 * "siwang". Xiufu then shows xiuli for 10 seconds, returns to "daiji" and calls Reast, which
 * restores full health and the collider so the part can be destroyed again.
 */
using UnityEngine;
using System.Collections;
using Spine;
using PathologicalGames;

public class Boss_Yaosai_Zhongnu : WeaknessData
{
	public SkeletonAnimation anim;

	public GameObject xiuli;

	public Transform point;

	private SpawnPool pool;

	// Use this for initialization
	void Start () {
		pool = PoolManager.Pools["Yaosai"];
		anim.state.Event += new Spine.AnimationState.EventDelegate(Spine_Event);
	}

	public override void OnEnable()
	{
		base.OnEnable ();
		xiuli.SetActive (false);
		healthPoint = ParameterManager.enemy_Yaosai_ZhongnuHealth;
	}

	public override void OnDisable()
	{
		base.OnDisable ();
		StopAllCoroutines ();
	}

	void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString ().Equals ("gongji")) 
		{
			pool.Spawn("Boss2_nujian",point.position,Quaternion.identity);
			pool.Spawn("Boss2_Nujianfashe",point.position,Quaternion.identity);
		}
	}

	IEnumerator Xiufu()
	{
		xiuli.SetActive(true);

		yield return new WaitForSeconds(10f);
		
		anim.state.SetAnimation(0, "daiji", false);

		xiuli.SetActive(false);

		Reast ();
	}
	
	public void Reast()
	{
		// This undoes the fields that ToDeath changes here, so the part can take hits and die a
		// second time.
		isDespawn = false;

		collider2D.enabled = true;

		healthPoint = ParameterManager.enemy_Yaosai_ZhongnuHealth;
	}

	public override void ToDeath()
	{
		base.ToDeath();

		collider2D.enabled = false;

		anim.state.SetAnimation(0, "siwang", false);

		StartCoroutine (Xiufu ());
	}
}
