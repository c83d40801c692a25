/*
 * House skill that plays zhuanshujineng once and logs the use. On that animation's Spine event, it
 * loops zhuanshujinengchixu, plays sound 37 and shows xiaoji for 7 seconds. It then returns to
 * yidong, hides xiaoji and clears isPlaying.
 */
using UnityEngine;
using System.Collections;

using Spine;

public class Zhaohuanxiaoji : HouseSkillData {

	public GameObject xiaoji;

	private SkeletonAnimation skeletAnim;
	
	// Use this for initialization
	void Start () {
		skeletAnim = GetComponent<SkeletonAnimation>();
		skeletAnim.state.Event += Spine_Event;
		// Stays hidden until the skill's Spine event shows it.
		xiaoji.SetActive(false);
	}
	
	public override void _Skill () {
		skeletAnim.state.SetAnimation (0, "zhuanshujineng",false);
		CustomCount.instance.setType("使用帝国要塞技能");
		CountlyManager.Emit("使用帝国要塞技能",1);
	}
	
	public void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (state.ToString().Equals("zhuanshujineng")) {
			skeletAnim.state.SetAnimation (0, "zhuanshujinengchixu", true);
			SoundManager.instance.PlayOneShot(37);
			StartCoroutine(Xiaoji());
		}
	}
	
	
	IEnumerator Xiaoji () {
		xiaoji.SetActive(true);
		yield return new WaitForSeconds(7);
		skeletAnim.state.SetAnimation (0, "yidong", true);
		xiaoji.SetActive(false);
		isPlaying = false;
	}
}
