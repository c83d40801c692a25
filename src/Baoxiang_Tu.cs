/*
 * A treasure-carrying enemy that moves left with a coin-chest object as its child. It stops and
 * turns round once it crosses x = 0, then moves back right and is returned to the pool once past x
 * = 15. OnEnable creates the chest and OnDisable destroys it and clears the field, so each spawn
 * from the pool gets a fresh chest. EnemyMove starts the "shoujing" animation. Spine_Event then
 * sets a negative speed factor, so the same leftward Translate in LateUpdate moves it right.
 * ScoreAndGold, when isPlayerTrigger is false, detaches the chest and hands it to physics.
 */
using UnityEngine;

public class Baoxiang_Tu : EnemyData
{
	public Transform tuzi;
	private GameObject jinbidai;
	private GameObject _xiang;
	private bool isRun;
	private bool isdai;
	private float _Speed;
	
	public override void Awake ()
	{
		base.Awake ();
		jinbidai = (GameObject)Resources.Load ("Prefabs/Enemy/Jinbixiang");
		// The chest sits at the local origin, pushed 0.1 along z so that it sits at a slightly
		// different depth from the body.
		_Pos = Vector3.zero;
		_Pos.z += 0.1f;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		_Speed = 1;
		isRun = true;
		isdai = true;
		// On the first enable the animation is left as it is. On later reuses from the pool it is
		// reset to the idle "daiji" loop.
		if (isFirst) {
			isFirst = false;
		} else {
			skeletAnim.state.SetAnimation (0, "daiji", true);
		}
		// OnDisable nulls the field, so this branch runs on every activation.
		if (_xiang == null) {
			_xiang = (GameObject)Instantiate (jinbidai);
			_xiang.transform.SetParent (transform);
			_xiang.transform.localPosition = _Pos;
		}
	}
	
	public override void OnDisable ()
	{
		base.OnDisable ();
		Destroy (_xiang);
		_xiang = null;
	}

	public override void PlayerTrigger ()
	{

	}

	public override void QieziTrigger ()
	{

	}

	void LateUpdate ()
	{
		// A timeScale of 0 freezes the movement as well as the animation.
		if (skeletAnim.timeScale != 0 && isRun) {
			me.Translate (Vector3.left * moveSpeed * _Speed * Time.deltaTime);
		}
		if (me.transform.position.x > 15) {
			Despawn ();
		}
	}

	public override void EnemyMove ()
	{
		// isdai makes the turn happen once per activation. Clearing isRun stops LateUpdate's
		// movement while the turn animation plays.
		if (me.position.x < 0 && isdai && !skeletAnim.state.ToString ().Equals ("shoujing")) {
			isRun = false;
			isdai = false;
			skeletAnim.state.SetAnimation (0, "shoujing", false);
			tuzi.eulerAngles = new Vector3 (0f, 180f, 0f);
		}
	}
	
	public override void Despawn ()
	{
		spawnPool.Despawn (transform);
	}
	
	public override void ScoreAndGold ()
	{
		if (!isPlayerTrigger) {
			ParameterManager.SetGameScore (100);
			ParameterManager.SetComb (BattleControll.combo);		
			_xiang.transform.parent = null;
			_xiang.rigidbody2D.isKinematic = false;
		}
	}

	public override void ToDeath ()
	{
		base.ToDeath ();
		// isDespawn is forced false here, so when the "shoujing" event arrives, Spine_Event picks
		// "yidong" rather than the "tuzitaopao" loop.
		isDespawn = false;
		isRun = false;
		_Speed = 0;
		AchievementController.GetInistance ().SetEnemyKillNum (1);	
		skeletAnim.state.SetAnimation (0, "shoujing", false);
	}
	
	public override void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString ().Equals ("shoujing")) {
			isRun = true;
			// A factor of -3 reverses the leftward Translate. With moveSpeed m, it moves right at
			// 3m units per second.
			_Speed = -3;
			tuzi.eulerAngles = new Vector3 (0f, 0f, 0f);
			if (isDespawn) {
				skeletAnim.state.SetAnimation (0, "tuzitaopao", true);
			} else {
				skeletAnim.state.SetAnimation (0, "yidong", true);
			}

		}
	}

}
