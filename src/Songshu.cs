/*
 * House skill that loops shifei and spawns House_huafei at a fixed spot. For 10 seconds, once a
 * second, it passes 5% of the player health read in Start to SetPlayerHealth and reports it to
 * AchievementController. It then stops its sound, returns to yidong, despawns the spawned object
 * and clears isPlaying.
 */
using UnityEngine;
using System.Collections;

using PathologicalGames;
using Spine;

public class Songshu : HouseSkillData {

	private SkeletonAnimation skeletAnim;
	private SpawnPool pool;
	private Transform shifei;
	private int _Health;

	// Use this for initialization
	void Start () {
		pool = ParameterManager.housePool;
		skeletAnim = GetComponent<SkeletonAnimation>();
		skeletAnim.state.Event += Spine_Event;
		// The value is truncated to an int; for example, playerHealth 1000 gives 50 per tick, or
		// 500 over the ten ticks.
		_Health = (int)(ParameterManager.playerHealth*0.05f);
	}
	
	public override void _Skill () {
		skeletAnim.state.SetAnimation(0, "shifei",true);
		StartCoroutine(AddHealth());
		// The coroutine above runs up to its first wait before this line, but it reads shifei only
		// after ten seconds, by which time the field is set.
		shifei = pool.Spawn("House_huafei", new Vector3(-7.0f, 2.8f, -2.0f), Quaternion.identity);
	}
	
	public void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (state.ToString().Equals("shifei")) {
		}
	}
	
	IEnumerator AddHealth () {
		SoundManager.instance.StartSePlayer(gameObject, 38);
		CustomCount.instance.setType("使用精灵树屋技能");
		CountlyManager.Emit("使用精灵树屋技能",1);
		for (int i = 0; i < 10; i++) {
			yield return new WaitForSeconds(1);
			ParameterManager.SetPlayerHealth(_Health);
			AchievementController.GetInistance().HouseSkillKillNum(2, _Health);
		}
		SoundManager.instance.StopSePlayer(gameObject);
		skeletAnim.state.SetAnimation(0, "yidong",true);
		pool.Despawn(shifei);
		isPlaying = false;
	}
}
