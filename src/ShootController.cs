/*
 * Each frame, CanAttack is checked, and attack or stand fires only when its answer differs from
 * isAttack. This gives subscribers one call per switch and leaves them alone while the state
 * holds.
 */
using UnityEngine;

/// <summary>
/// 攻击控制器，战斗场景中的一个物体（Awake时成为instance）。
/// 场上的英雄在HeroData.Start中订阅attack和stand：可以攻击时通知一次attack（英雄播放循环的攻击动画，
/// 动画速度即攻击速度，动画事件触发Shoot），没有可攻击的目标时通知一次stand（英雄待机）。
/// 只在状态改变时通知，所以技能中的动作不会被每帧打断。
/// </summary>
public class ShootController : MonoBehaviour {

	public delegate void AttackDelegate();
	public delegate void StandDelegate();

	public event AttackDelegate attack; //英雄开始攻击
	public event StandDelegate stand; //英雄停止攻击，回到待机

	public static ShootController instance;

	private bool isAttack; //当前是否在攻击

	/// <summary>
	/// isAttack starts false, so the first frame that can attack sends attack once.
	/// </summary>
	void Awake () {
		instance = this;
		isAttack = false;
	}

	void Update () {
		if (CanAttack ()) {
			if (!isAttack) {
				isAttack = true;
				if (attack != null) {
					attack ();
				}
			}
		}
		else if (isAttack) {
			isAttack = false;
			if (stand != null) {
				stand ();
			}
		}
	}

	/// <summary>
	/// 战斗进行中、没有暂停、开着自动攻击（或按住屏幕），并且场上有怪物或Boss时才攻击。
	/// 教学场景里游戏状态不是Running，英雄由教学脚本自己控制。
	/// </summary>
	bool CanAttack () {
		// A zero Time.timeScale stops attacks even while the state is Running.
		if (GameManager.gameState != GameState.Running || Time.timeScale == 0) {
			return false;
		}
		if (!ParameterManager.autoShoot && !Input.GetMouseButton (0)) {
			return false;
		}
		// A regular enemy or a boss on the field is enough. With both lists empty the heroes
		// return to stand, even if the screen is held.
		return ParameterManager.enemyArray.Count > 0 || ParameterManager.bossArray.Count > 0;
	}
}
