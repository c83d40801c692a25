/*
 * Shows an item button's cooldown as a shrinking fill. UseIt restarts the timer only while items
 * remain. LateUpdate sets the fill to 1 - elapsed/cdTime and advances the timer unless a buy popup
 * is open. CDReast ends the cooldown on the next frame.
 */
using UnityEngine;

public class ItemCD : MonoBehaviour {
	
	public UISprite sprite;
	public ItemData data;
	
	private float amount;
	private BoxCollider _Collider;
	private bool isUse;
	
	void Awake () {
		_Collider = GetComponent<BoxCollider>();
		_Collider.enabled = false;
		isUse = false;
	}
	
	void Start () {
		if (data.itemNum <= 0) {
			sprite.fillAmount = 1;
			_Collider.enabled = false;
		}
	}
	
	void LateUpdate () {
		if (isUse) {
			// For example, cdTime 5 with 2 seconds elapsed gives a fill of 0.6.
			sprite.fillAmount = 1 - amount / data.cdTime;
			if (amount > data.cdTime) {
				isUse = false;
				_Collider.enabled = false;
				// With no items left, the button stays fully covered after the cooldown.
				if (data.itemNum <= 0) {
					sprite.fillAmount = 1;
				}
			}
			else {
				_Collider.enabled = true;
			}
			if (!ParameterManager.isBuyItemTime) {
				amount += Time.deltaTime;
			}
		}
	}
	
	public void UseIt () {
		if (data.itemNum > 0) {
			amount = 0;
			_Collider.enabled = true;
			isUse = true;
		}
	}
	
	public void CDReast() {
		amount = 10000;
	}
}
