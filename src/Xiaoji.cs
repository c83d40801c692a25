/*
 * Each enable plays chuxian once, and that animation's Spine event switches to looping gongji.
 * Each gongji event spawns House_Jidan at pos, and from the seventh event on the animation slows
 * to a tenth of its speed.
 */
using UnityEngine;

using PathologicalGames;
using Spine;

public class Xiaoji : MonoBehaviour {
	
	public SkeletonAnimation skeletAnim;
	public Transform pos;
	private SpawnPool pool;
	private int num;

	// Use this for initialization
	void Start () {
		pool = ParameterManager.housePool;
		skeletAnim.state.Event += Spine_Event;
	}
	
	void OnEnable () {
		num = 0;
		skeletAnim.timeScale = 1;
		skeletAnim.state.SetAnimation(0, "chuxian",false);
	}
	
	public void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e) {
		if (state.ToString().Equals("gongji")) {
			// num counts spawns since the last enable; it is 6 at the seventh event, which still
			// spawns after slowing.
			if (num > 5) {
				skeletAnim.timeScale = 0.1f;
			}
			pool.Spawn("House_Jidan", pos.position, Quaternion.identity);
			num++;
		}
		else if (state.ToString().Equals("chuxian")) {
			state.SetAnimation(0, "gongji", true);
		}
	}
}
