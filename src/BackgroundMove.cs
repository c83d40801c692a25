/*
 * Moves the layer left by distance in local x at a constant speed with iTween, then puts it back
 * at the start and moves it again, so it scrolls without end.
 */
using UnityEngine;

/// <summary>
/// 背景层循环滚动：用iTween向左匀速移动distance，到达后回到起点重新移动。
/// BackgroundController暂停、恢复的就是这里的iTween移动（时间停止）。
/// </summary>
public class BackgroundMove : MonoBehaviour {

	public float speed;		//移动速度
	public float distance;	//一次循环移动的距离（背景图的宽度）
	private float startX;	//起点X（本地坐标）

	void Start () {
		startX = transform.localPosition.x;
		Move();
	}

	//向左移动一个循环的距离
	void Move () {
		// 速度或距离为0的背景层不动
		if (speed > 0 && distance > 0) {
			iTween.MoveTo(gameObject, iTween.Hash("x", startX - distance, "speed", speed, "islocal", true, "easeType", iTween.EaseType.linear, "oncomplete", "MoveEnd"));
		}
	}

	//到达终点后回到起点，继续移动
	void MoveEnd () {
		// Only x is reset, and y and z keep their current values.
		Vector3 pos = transform.localPosition;
		pos.x = startX;
		transform.localPosition = pos;
		Move();
	}
}
