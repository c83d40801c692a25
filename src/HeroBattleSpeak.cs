/*
 * A click shows this hero's battle line, offset 1.5 units up and right of it.
 */
using UnityEngine;

public class HeroBattleSpeak : MonoBehaviour {
	public HeroEnum heroEnum;
	private int num;
	private Vector3 pos;

	void OnMouseDown(){
		num = (int)(heroEnum);
		pos = transform.position;
		pos.x += 1.5f;
		pos.y += 1.5f;
		HeroSpeak.GetInistance().BattleSpeak(num, pos);
	}
}
