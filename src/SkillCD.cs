/*
 * Draws a skill button's cooldown and point cost. LateUpdate covers the button fully while
 * skillPoint is below cost; otherwise it shows the remaining cooldown as 1 - amount/time. Each
 * frame it advances amount by cdSpeed unless a buy popup is open. UseIt restarts the cooldown, and
 * CDReast ends it on the next frame.
 */
using UnityEngine;

public class SkillCD : MonoBehaviour {
	
	public UISprite sprite;
	public float time;
	[HideInInspector]
	public int cost;
	
	private float 	amount;
	private BoxCollider _Collider;
	private bool 	isUse;
	
	void Awake () {
		_Collider = GetComponent<BoxCollider>();
		_Collider.enabled = false;
		isUse = false;
		amount = 1;
	}
	
	void LateUpdate () {
		// With cost 0 the cooldown branch is skipped, so the fill goes straight to 0 while
		// skillPoint is not below 0.
		if (isUse && cost != 0) {
			if (ParameterManager.skillPoint < cost) {
				sprite.fillAmount = 1;
				_Collider.enabled = true;
			}
			else {
				// For example, time 8 with cdSpeed 2 after 2 seconds gives amount 4 and a fill of
				// 0.5. The collider enabled by UseIt stays on until isUse clears and the else
				// branch turns it off.
				sprite.fillAmount = 1 - amount / time;
				if (amount > time) {
					isUse = false;
				}
			}
		}
		else {
			if (ParameterManager.skillPoint < cost) {
				sprite.fillAmount = 1;
				_Collider.enabled = true;
			}
			else {
				sprite.fillAmount = 0;
				_Collider.enabled = false;
			}
		}
		if (!ParameterManager.isBuyItemTime) {
			amount += Time.deltaTime * ParameterManager.cdSpeed;
		}
	}
	
	public void UseIt () {
		amount = 0;
		_Collider.enabled = true;
		isUse = true;
	}
	
	public void CDReast() {
		amount = 10000;
	}
}
