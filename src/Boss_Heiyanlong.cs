using UnityEngine;

public class Boss_Heiyanlong : WeaknessData
{
	public Animator anim;

	public override void Awake ()
	{
		base.Awake ();
		healthPoint = ParameterManager.enemy_Heiyanlong_Health;
		AchievementController.GetInistance ().SetEnemyOther (4, 1);
	}
		
	public override void ToDeath ()
	{
		base.ToDeath ();
		AchievementController.GetInistance ().SetEnemyKillNum (20);	
		// The near view (jinjing) is put 2.5 units below the parent's position, then moves off.
		_Pos = transform.parent.position;
		_Pos.y -= 2.5f;
		anim.SetBool ("isDeath", true);
		// Static call: it relies on the jinjing set in Boss_Heiyanlong_AnimState.Start, so that
		// Start must have run first.
		Boss_Heiyanlong_AnimState.ToDeath_Jinjing (_Pos);
	}
}
