/*
 * The stone weak point carried by the stone giant. Destroying it takes 4000 from the boss's
 * health, plays the breaking animation, shows 4000 just above the parent and hides the stone.
 */
using UnityEngine;

public class Boss_Shijuren_Shitou : WeaknessData
{
	public SkeletonAnimation skeletAnim;
	public Boss_Shijuren boss;
	public GameObject jiantou;
	public SpriteRenderer sprite;
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		healthPoint = ParameterManager.enemy_Shijuren_ShitouHealth;
		// Alpha 0 leaves the sprite invisible at each enable.
		sprite.color = new Color (1f, 0f, 0f, 0f);
	}
	
	public override void ToDeath ()
	{
		base.ToDeath ();
		boss.healthPoint -= 4000;
		skeletAnim.state.SetAnimation (0, "shitousuilie", false);

		_Pos = me.parent.position;
		_Pos.y += 1.5f;

		FloatingWindowManager.GetInistance ().SpawnBaoji (4000, _Pos);

		gameObject.SetActive (false);
	}
}
