/*
 * The fortress cannon. On the "gongji" animation event it fires a "Boss2_paodan" shell from its
 * muzzle point. When destroyed, it turns off its collider, plays "siwang" and shows a repair
 * effect, then returns to full health after 10 seconds. Awake instantiates the pool prefab that
 * Start then looks up as "Yaosai".
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Boss_Yaosai_Huopao : WeaknessData
{
	public SkeletonAnimation anim;
	public GameObject xiuli;
	public Transform point;
	private SpawnPool pool;
	
	public override void Awake ()
	{
		base.Awake ();
		Instantiate (Resources.Load ("Prefabs/ObjectPool/Boss_Yaosai_Pool"));
	}
	
	void Start ()
	{
		pool = PoolManager.Pools ["Yaosai"];
		anim.state.Event += Spine_Event;
		AchievementController.GetInistance ().SetEnemyOther (3, 1);
	}
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		healthPoint = ParameterManager.enemy_Yaosai_HuopaoHealth;
		xiuli.SetActive (false);
	}

	public override void ToDeath ()
	{
		base.ToDeath ();
		collider2D.enabled = false;
		anim.state.SetAnimation (0, "siwang", false);
		// At the end of the 10-second repair, Reast clears isDespawn and restores health and the
		// collider, so Boss_Yaosai lets it fire again.
		StartCoroutine (Xiufu ());

		AchievementController.GetInistance ().SetEnemyOther (3, 0);
	}
	
	IEnumerator Xiufu ()
	{
		xiuli.SetActive (true);
		yield return new WaitForSeconds (10);
		// The idle animation is played once, without looping.
		anim.state.SetAnimation (0, "daiji", false);
		xiuli.SetActive (false);
		Reast ();
	}

	void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString ().Equals ("gongji")) {
			pool.Spawn ("Boss2_paodan", point.position, Quaternion.identity);
		}
	}
	
	public void Reast ()
	{
		isDespawn = false;
		healthPoint = ParameterManager.enemy_Yaosai_HuopaoHealth;
		collider2D.enabled = true;
	}
}
