/*
 * Turns its collider on each time it is enabled and off again closeTime seconds later.
 */
using UnityEngine;

public class Jinglinggongjian_Boom : MonoBehaviour {

	public float closeTime;

	void OnEnable () {
		collider2D.enabled = true;
		Invoke("Close", closeTime);
	}

	void Close(){
		collider2D.enabled = false;
	}
}
