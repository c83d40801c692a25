/*
 * Runs the in-battle purchase popup. OpenWindow takes an ItemData and a callback, resets the
 * quantity to 1 and scales the window in. The plus and minus buttons change the quantity, and
 * Query enables Buy only while gold covers price times quantity. A successful data.Buy runs the
 * callback; both Buy and Cancel scale the window out, clear isBuyItemTime and set timeScale to 1.
 */
using UnityEngine;

public class BattleBuyItem : MonoBehaviour {
	
	public UISprite itemImage;
	public UISprite itemName;
	
	public UILabel itemNum;
	public UILabel itemPrice;
	public UILabel goldLabel;
	
	public UIButton addButton;
	public UIButton reductionButton;
	public UIButton buyButton;
	public UIButton cancelButton;
	
	public GameObject window;
	
	private TweenScale scale;
	
	public ItemData data;
	public EventDelegate.Callback call;

	private int num;
	
	public static BattleBuyItem instance;
	
	void Awake () {
		instance = this;
		EventDelegate.Add(buyButton.onClick, new EventDelegate.Callback(Buy));
		EventDelegate.Add(cancelButton.onClick, new EventDelegate.Callback(CloseWindow));
		EventDelegate.Add(addButton.onClick, new EventDelegate.Callback(Add));
		EventDelegate.Add(reductionButton.onClick, new EventDelegate.Callback(Reduction));
		scale = window.GetComponent<TweenScale>();
	}
	
	public void OpenWindow (ItemData _ItemData, EventDelegate.Callback _Callback) {
		data = _ItemData;
		call = _Callback;
		itemImage.spriteName = data.itemName;
		itemName.spriteName = data.itemName+"Name";
		num = 1;
		itemNum.text = num.ToString();
		itemName.MakePixelPerfect();
		itemPrice.text = data.price.ToString();
		goldLabel.text = ParameterManager.gold.ToString();
		Query();
		// While this is set, ItemCD and SkillCD stop advancing their cooldowns.
		ParameterManager.isBuyItemTime = true;
		scale.PlayForward();
	}
	
	private void Buy () {
		if (data.Buy(num)) {
			call();
			scale.PlayReverse();
			ParameterManager.isBuyItemTime = false;
			Time.timeScale = 1;
		}
	}
	
	private void CloseWindow () {
		scale.PlayReverse();
		ParameterManager.isBuyItemTime = false;
		Time.timeScale = 1;
	}
	
	private void Add () {
		num++;
		itemNum.text = num.ToString();
		Query();
	}
	
	private void Reduction () {
		// The quantity never drops below 1. Add has no upper limit, only Query's affordability
		// check.
		if (num > 1) {
			num--;
			itemNum.text = num.ToString();
			Query();
		}
	}
	
	private void Query () {
		// For example, with gold 500 and price 200, quantity 2 leaves 100 and enables Buy, while
		// quantity 3 would leave -100 and disables it.
		if (ParameterManager.gold - data.price * num >= 0) {
			buyButton.enabled = true;
			buyButton.defaultColor = Color.white;
		}
		else {
			buyButton.enabled = false;
			buyButton.defaultColor = Color.black;
		}
		
		itemPrice.text = (data.price * num).ToString();
	}
}
