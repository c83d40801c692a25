/*
 * House skill that plays zoulu once. On a Spine event whose state string equals zoulu, it runs a
 * ten-second attack: it logs the use to both counters, loops sound 35 and the gongji animation
 * with its 2D collider on, then returns to yidong, stops the sound, turns the collider off and
 * clears isPlaying.
 */
using UnityEngine;
using System.Collections;

using Spine;

public class Qiezi : HouseSkillData {
	
	private SkeletonAnimation skeletAnim;
	private UISprite skillCDImage;

	void Start () {
		skeletAnim = GetComponent<SkeletonAnimation>();
		skeletAnim.state.Event += Spine_Event;
	}
	
	public override void _Skill () {
		skeletAnim.state.SetAnimation(0, "zoulu",false);
	}
	
	public void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (state.ToString().Equals("zoulu")) {
			StartCoroutine(Attack());
		}
	}
	
	IEnumerator Attack () {
		CustomCount.instance.setType("使用魔女之家技能");
		CountlyManager.Emit("使用魔女之家技能",1);
		SoundManager.instance.StartSePlayer(gameObject, 35);
		skeletAnim.state.SetAnimation(0, "gongji",true);
		collider2D.enabled = true;
		yield return new WaitForSeconds(10.0f);
		skeletAnim.state.SetAnimation(0, "yidong",true);
		SoundManager.instance.StopSePlayer(gameObject);
		collider2D.enabled = false;
		isPlaying = false;
	}
}
