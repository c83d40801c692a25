/*
 * Offers a revive for 1000 gold. OpenWindow pauses time and scales the window in. Buy deducts the
 * gold through SetGold, records settlement 1, resumes time and calls ItemManager's Invincible. A
 * failed payment or Cancel records settlement 0 and hides the window.
 */
using UnityEngine;

public class BattleRevive : MonoBehaviour {

	public GameObject window;
	public UIButton buyButton;
	public UIButton cancelButton;
	
	private TweenScale scale;
	
	public static BattleRevive instance;
	
	void Awake () {
		instance = this;
		EventDelegate.Add(buyButton.onClick, new EventDelegate.Callback(Buy));
		EventDelegate.Add(cancelButton.onClick, new EventDelegate.Callback(CloseWindow));
		scale = window.GetComponent<TweenScale>();
	}
	
	public void OpenWindow () {
		Time.timeScale = 0;
		ParameterManager.isBuyItemTime = true;
		scale.PlayForward();
	}
	
	void Buy () {
		if (ParameterManager.SetGold(-1000)) {
			GameManager.settlement = 1;
			scale.PlayReverse();
			ParameterManager.isBuyItemTime = false;
			Time.timeScale = 1;
			ItemManager.instance.Invincible();
		}
		else {
			GameManager.settlement = 0;
			window.SetActive(false);
		}
    }

    void CloseWindow () {
		GameManager.settlement = 0;
		window.SetActive(false);
    }
}
