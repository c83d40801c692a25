/*
 * Builds the achievement screen. Start fills three grids (level, hero and enemy) with one button
 * per AchievementSystem entry, and counts the entries whose state is nonzero into the scored/total
 * label. Three toggles choose which grid is visible and reset the scroll view. The back button or
 * Escape returns to the main scene. A shared popup, the parent of reward_Label, is opened by the
 * Open*Reward methods, each filling the label and showing one extra image or number; CloseWindow
 * hides them all again and then calls ScoreTeachManager's TeackEnd.
 */
using UnityEngine;

public struct ScoreSheet {
	public int Condition;
	public ScoreAward Award;
	public int Content;
	public string Name;
	public string Text;
	public ScoreSheet(int c, ScoreAward a, int i, string n, string t)
	{
		Condition = c;
		Award 	= a;
		Content 	= i;
		Name 	= n;
		Text 	= t;
	}
}

public class AchievementManager : MonoBehaviour {

	public GameObject scoreButton;
	
	public UIToggle[] toggles;
	
	public UIButton button;
	public UIButton backBtn;
	public UIButton windowBtn;
	
	public UIScrollView scroll;
	public UIGrid levelGrid;
	public UIGrid heroGrid;
	public UIGrid enemyGrid;
	
	public UILabel scoreNum_Label;
	public UILabel reward_Label;
	
	[System.Serializable]
	public struct MessageObject{
		public UITexture heroTexture;
		public UITexture houseTexture;
		public UITexture superComboTexture;
		public UISprite modeSprite;
		public UISprite itemSprite;
		public UILabel itemNum;
		public UILabel goldNum;
	}
	public MessageObject msg;
	
	private GameObject _Obj;
	private GameObject _Reward;
	private AchievementButton _AchievementButton;


	int scoreMax;
	int scoreNum;
	
	/// <summary>
	/// Click counter for button: Up opens the popup with a fixed text on every 21st click and
	/// starts over from 0.
	/// </summary>
	int caidan;
	
	string _NameAlpha;
	
	bool  _Query = false;
	
	/// <summary>
	/// Set in Awake, so the latest AchievementManager to wake replaces any earlier one.
	/// </summary>
	public static AchievementManager instance;
	
	void Awake () {
		
		instance = this;
		// Called here so it runs before Start reads AchievementSystem's sheets and state arrays to
		// build the grids.
		AchievementSystem.NewAchievement ();
		caidan = 0;
		
		// NGUI raises onChange both when a toggle turns on and when it turns off; each Open*
		// handler checks its own toggle's value, so only the newly selected tab acts.
		EventDelegate.Add(toggles[0].onChange, new EventDelegate.Callback(OpenLevel));
		EventDelegate.Add(toggles[1].onChange, new EventDelegate.Callback(OpenHero));
		EventDelegate.Add(toggles[2].onChange, new EventDelegate.Callback(OpenEnemy));
		
		EventDelegate.Add(button.onClick, new EventDelegate.Callback(Up));
		EventDelegate.Add(backBtn.onClick, new EventDelegate.Callback(SceneManager.GetInistance().ToMain));
		EventDelegate.Add(windowBtn.onClick, new EventDelegate.Callback(CloseWindow));
		// The popup root is the label's parent; it starts hidden and is shown by the Open*Reward
		// methods.
		_Reward = reward_Label.transform.parent.gameObject;
		_Reward.SetActive(false);

	}
	
	// Used this for initialization
	void Start () {
		// Reset before the three ScoreButtonInit calls, which each add their count of entries with
		// a nonzero state.
		scoreNum = 0;
		ScoreButtonInit (levelGrid, AchievementSystem.levelScoreSheet, AchievementSystem.levelValue, AchievementSystem.levelGet);
		ScoreButtonInit (heroGrid, AchievementSystem.heroScoreSheet, AchievementSystem.heroValue, AchievementSystem.heroGet);
		ScoreButtonInit (enemyGrid, AchievementSystem.enemyScoreSheet, AchievementSystem.enemyValue, AchievementSystem.enemyGet);
		scoreMax = AchievementSystem.getItemCount();
		// For example, 12 earned out of 40 shows "12/40".
		scoreNum_Label.text = scoreNum + "/" + scoreMax;
	}

	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			SceneManager.GetInistance().ToMain();
		}
    }
	
	/// <summary>
	/// Creates one button per sheet entry under grid, so progress and getState must be at least as
	/// long as sheet. The whole getState array is passed along with the index, and each object's
	/// name is prefixed with a state digit and a two-digit index.
	/// </summary>
	public void ScoreButtonInit (UIGrid grid, ScoreSheet[] sheet, int[] progress, int[] getState) {
		
		for (int i = 0; i < sheet.Length; i++) {
			_Obj = (GameObject)Instantiate(scoreButton);
			_Obj.transform.parent = grid.transform;
			// Reparenting keeps the world scale, so the local scale is reset to one to match the
			// grid.
			_Obj.transform.localScale = Vector3.one;
			_AchievementButton = _Obj.GetComponent<AchievementButton>();
			_AchievementButton.SetValue(sheet[i], progress[i], getState, i, grid);
			// State 0 gets prefix "1", state 2 gets "2", and any other nonzero state gets "0";
			// every nonzero state counts toward scoreNum. For example, index 3 in state 2 is named
			// "203scoreButton(Clone)".
			if (getState[i] != 0) {
				scoreNum++;
				if (getState[i] == 2) {
					_NameAlpha = "2";
				}
				else {
					_NameAlpha = "0";
				}
			}
			else {
				_NameAlpha = "1";
			}
			// If the grid sorts its children by name, this groups entries by prefix digit and then
			// by index.
			_Obj.name = _NameAlpha + i.ToString("d2") + _Obj.name;
		}
		grid.Reposition();
	}
    
    void Up () {
		caidan++;
		if (caidan > 20) {
			caidan = 0;
			OpenReward("示例游戏工作室");
		}
    }
    
    /// <summary>
    /// Hides every optional element along with the popup, so the next Open*Reward call shows only
    /// its own element.
    /// </summary>
    void CloseWindow () {
    	_Reward.SetActive(false);
		msg.heroTexture.gameObject.SetActive(false);
		msg.houseTexture.gameObject.SetActive(false);
		msg.superComboTexture.gameObject.SetActive(false);
		msg.modeSprite.gameObject.SetActive(false);
		msg.itemSprite.gameObject.SetActive(false);
		msg.goldNum.gameObject.SetActive(false);
    	ScoreTeachManager.instance.TeackEnd();
    }
    
    void OpenLevel () {
		if (toggles[0].value) {
    		heroGrid.gameObject.SetActive(false);
    		enemyGrid.gameObject.SetActive(false);
    		levelGrid.gameObject.SetActive(true);
			ResetPosition();
    	}
    }
	
	void OpenHero () {
    	if (toggles[1].value) {
    		levelGrid.gameObject.SetActive(false);
    		enemyGrid.gameObject.SetActive(false);
    		heroGrid.gameObject.SetActive(true);
			ResetPosition();
    	}
    }
    
    void OpenEnemy () {
    	if (toggles[2].value) {
    		heroGrid.gameObject.SetActive(false);
    		levelGrid.gameObject.SetActive(false);
    		enemyGrid.gameObject.SetActive(true);
			ResetPosition();
    	}
    }
	
	public void ResetPosition () {
		scroll.ResetPosition();
	}
	
	public void OpenHeroReward (string str, string textureName) {
		reward_Label.text = str;
    	_Reward.SetActive(true);
    	// Loads by name under Textures/HeroImage in Resources; if no matching Texture2D exists,
    	// the as-cast yields null.
    	msg.heroTexture.mainTexture = Resources.Load("Textures/HeroImage/" + textureName) as Texture2D;
		msg.heroTexture.gameObject.SetActive(true);
	}
	
	public void OpenHouseReward (string str, string textureName) {
		reward_Label.text = str;
    	_Reward.SetActive(true);
    	msg.houseTexture.mainTexture = Resources.Load("Textures/HouseImage/" + textureName) as Texture2D;
		msg.houseTexture.gameObject.SetActive(true);
	}
	
	public void OpenSuperComboReward (string str, string textureName) {
		reward_Label.text = str;
    	_Reward.SetActive(true);
    	// Super combo textures carry an SC_ prefix, so textureName "X" loads
    	// Textures/SuperCombo/SC_X.
    	msg.superComboTexture.mainTexture = Resources.Load("Textures/SuperCombo/SC_" + textureName) as Texture2D;
		msg.superComboTexture.gameObject.SetActive(true);
	}
	
	public void OpenModeReward (string str, string textureName) {
		reward_Label.text = str;
    	_Reward.SetActive(true);
    	// Uses a sprite name from the UISprite's atlas rather than loading a texture.
    	msg.modeSprite.spriteName = textureName;
		msg.modeSprite.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Shows only the text, with no image or number.
	/// </summary>
	public void OpenReward (string str) {
		reward_Label.text = str;
    	_Reward.SetActive(true);
	}
    
	/// <summary>
	/// Item reward: sets the count label and shows the item sprite.
	/// </summary>
	public void OpenReward (string str, string textureName, int number) {
    	reward_Label.text = str;
    	_Reward.SetActive(true);
    	msg.itemNum.text = number.ToString();
		msg.itemSprite.spriteName = textureName;
		msg.itemSprite.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Gold reward: shows the amount in goldNum.
    /// </summary>
    public void OpenReward (string str, int number) {
    	reward_Label.text = str;
    	_Reward.SetActive(true);
    	msg.goldNum.text = number.ToString();
		msg.goldNum.gameObject.SetActive(true);
    }
}
