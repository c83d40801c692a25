/*
 * Switches a hero's Spine animation on track 0 between attack, skill and idle, and passes every
 * animation event to the hero object as a SendMessage call named after the event.
 */
using UnityEngine;

/// <summary>
/// 英雄动作控制器，挂在英雄预设的根物体上（HeroData所在物体的父物体），控制英雄的spine动画（HeroData.anim）。
/// 攻击动画gongji循环播放，速度为英雄的攻击速度（anim.timeScale）；动画里的事件按事件名转发给英雄脚本
/// （Shoot，祭祀的Mode1Shoot、BulletMove，魔女的ShootEnd），所以每播放一次攻击动画英雄就Shoot一次。
/// </summary>
public class SpineController : MonoBehaviour {

	private HeroData hero; //英雄脚本
	private SkeletonAnimation anim; //英雄的spine动画

	void Awake () {
		hero = GetComponentInChildren<HeroData> ();
		anim = hero.anim;
		anim.state.Event += Spine_Event;
	}

	/// <summary>
	/// 攻击
	/// </summary>
	public void ToAttack () {
		// Setting track 0 replaces whatever is playing there at once, so each To call cuts off the
		// previous animation.
		anim.state.SetAnimation (0, "gongji", true);
	}

	/// <summary>
	/// 释放技能
	/// </summary>
	public void ToSkill () {
		anim.state.SetAnimation (0, "jineng", false);
	}

	/// <summary>
	/// 待机
	/// </summary>
	public void ToStand () {
		anim.state.SetAnimation (0, "daiji", true);
	}

	void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		//事件名即英雄脚本的方法名
		hero.gameObject.SendMessage (e.Data.Name, SendMessageOptions.DontRequireReceiver);
	}
}
