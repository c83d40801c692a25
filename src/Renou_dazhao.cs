/*
 * Flies a pooled missile to ParameterManager.blank_Pos after its launch animation fires an event,
 * then spins there with its collider on for five seconds before returning to the pool.
 */
using UnityEngine;
using System.Collections;
using Spine;
/// <summary>
/// 动态层  任怨_大招_攻击组件//非常厉害的导弹
/// </summary>
public class Renou_dazhao : MonoBehaviour {

	public float moveSpeed;                //炮弹移动速度
	public SkeletonAnimation anim;
	private bool move;                     //子弹是否已经发射
	private Transform me;                  //自身Transform
	private PathologicalGames.SpawnPool pool;
	private Vector3 blankPos;

	// Use this for initialization
	void Start () {
		me = transform;
		pool = PathologicalGames.PoolManager.Pools[ParameterManager.bullet_Renougongzhu_PoolName];
		anim.state.Event += Spine_Event;
	}

	void OnEnable()
	{
		// move is still true only on reuse after a flight, so the launch animation is restarted.
		if (move)
		{
			//重置动画
			anim.state.SetAnimation(0, "gongji", false);
		}
		move = false;
		blankPos = ParameterManager.blank_Pos;
		collider2D.enabled = false;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (move)
		{
			transform.position = Vector3.MoveTowards(me.position, blankPos, moveSpeed * Time.deltaTime);

			// Checking for xunhuan keeps the arrival effect and ToDeath from starting again every
			// step once the missile has arrived.
			if (!anim.state.ToString().Equals("xunhuan") && me.position == blankPos)
			{
				anim.state.SetAnimation(0, "xunhuan", true);
				pool.Spawn("Renougongzhu_xuanzhuan", me.position, Quaternion.identity);
				StartCoroutine(ToDeath());
			}
		}
	}

	void Spine_Event(AnimationState state, int trackIndex, Spine.Event e)
	{
		// Any event fired while the state reads gongji releases the missile.
		if (state.ToString().Equals("gongji"))
		{
			move = true;
		}
	}

	IEnumerator ToDeath()
	{
		SoundManager.instance.StartSePlayer(gameObject, 28);
		//开启碰撞体积
		collider2D.enabled = true;

		//5秒后消失
		yield return new WaitForSeconds(5);
		SoundManager.instance.StopSePlayer(gameObject);
		pool.Despawn(me);
	}
}
