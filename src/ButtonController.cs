/*
 * Binds the battle's skill buttons to the player's hero, house and super-combo components.
 * AddController, run as a coroutine by BattleControll, waits 0.2 s and then finds the matching
 * component under ParameterManager.player for each button. It hands that component the button's
 * SkillCD with its cooldown and cost, sets the button sprites, wires onClick to the skill method
 * and registers the SkillCD in ItemManager._SkillList. The _Str field is shared state: each
 * binding step sets it before CDTime and SelectImage read it, so that order must be kept.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so it can be held as a serialized field, as BattleControll.btnControll is.
/// </summary>
[System.Serializable]
public class ButtonController  {
	
	const string HUOQIANGSHOU="Huoqiangshou";
	const string LIANJINSHI="Lianjinshi";
	const string MONV = "Monv";
	const string JINGLING = "Jinglinggongshou";
	const string RENOUGONGZHU = "Renougongzhu";
	const string SHIMOZHAOHUANSHI = "Shimozhaohuanshi";
	const string GEJI = "Geji";
	const string MAONIANG = "Maoniang";
	const string JISI = "Jisi";
	
	public UIButton topBtn;
	public UIButton centerBtn;
	public UIButton bottomBtn;
	public UIButton houseSkill;
	public UIButton superBtn;
	
	public UIGrid grid;
	UILabel costLabel;
	
	/// <summary>
	/// Keys match the name constants above, which CDTime relies on to index
	/// ParameterManager.heroAttribute.
	/// </summary>
	static Dictionary<string, int> heroIndex = new Dictionary<string, int>()
	{
	    {"Huoqiangshou", 0},
		{"Lianjinshi", 1},
		{"Monv",2},
		{"Jinglinggongshou",3},
		{"Renougongzhu",4},
		{"Shimozhaohuanshi",5},
		{"Geji",6},
		{"Maoniang",7},
		{"Jisi",8}
	};
	
	SkillCD _SkillCD;
	SkillCD houseCD;
	UISprite skillCDImage;
	HeroData _Data;
	HouseSkillData houseData;
	SuperCombo superCombo;
	string _Str;
	
	SkillCD scCD;

	/// <summary>
	/// Sets only four buttons; AddController also needs houseSkill and grid, which this constructor
	/// leaves unset.
	/// </summary>
	public ButtonController(UIButton topBtn,UIButton centerBtn, UIButton bottomBtn,UIButton superBtn)
	{
		this.topBtn = topBtn;
		this.centerBtn = centerBtn;
		this.bottomBtn = bottomBtn;
		this.superBtn = superBtn;
	}
	
	public IEnumerator AddController()
	{
		yield return new WaitForSeconds(0.2f);

		AddSkillButton(ParameterManager.topHeroName, topBtn);
		AddSkillButton(ParameterManager.centerHeroName, centerBtn);
		AddSkillButton(ParameterManager.bottomHeroName, bottomBtn);
		grid.enabled = true;
		
		houseData = ParameterManager.player.GetComponentInChildren<HouseSkillData>();
		
		houseCD = houseSkill.GetComponentInChildren<SkillCD>();
		
		// The house skill's cooldown comes from the selected house's attributes, while its cost is
		// fixed at 1.
		houseCD.time = ParameterManager.houseAttribute[ParameterManager.houseID].cdTime;
		houseCD.cost = 1;
		
		houseData.skillCD = houseCD;
		
		_Str = ParameterManager.houseAttribute[ParameterManager.houseID].houseName;
		// Sprite names follow name + "Skill"; SelectImage below repeats this and also sets the CD
		// overlay.
		houseSkill.normalSprite = _Str+"Skill";

		SelectImage(houseSkill);
		
		EventDelegate.Add(houseSkill.onClick,houseData.Skill);
		
		ItemManager._SkillList.Add(houseCD);
		
		// Without a super combo the button is hidden and no SkillCD is registered for it.
		if(ParameterManager.superComboType!=SuperComboType.Null)
		{
			superCombo = ParameterManager.player.FindChild("SuperCombo").GetComponent<SuperCombo>();
			scCD = superBtn.GetComponentInChildren<SkillCD>();

			scCD.time = ParameterManager.scData[(int)ParameterManager.superComboType].cdTime;
			scCD.cost = ParameterManager.scData[(int)ParameterManager.superComboType].cost;

			costLabel = superBtn.GetComponentInChildren<UILabel>();
			costLabel.text = scCD.cost.ToString();
			
			superCombo.skillCD = scCD;
			
			// _Str must hold the enum name before SelectImage runs, since SelectImage builds both
			// sprite names from it.
			_Str = ParameterManager.superComboType.ToString();
			SelectImage(superBtn);
			EventDelegate.Add(superBtn.onClick,superCombo.Skill);
			
			ItemManager._SkillList.Add(scCD);
		}
		else
		{
			superBtn.gameObject.SetActive(false);
		}
	}
	
	void AddSkillButton(string _Name, UIButton _Button)
	{
		_Str = _Name;
		
		// An empty name leaves that slot without a hero, so the button is hidden and nothing is
		// registered. The name must not be null, because Equals is called on it.
		if(!_Str.Equals(string.Empty))
		{
			// The hero is found as the player child carrying Unity's "(Clone)" suffix, e.g.
			// "Monv(Clone)".
			_Data = ParameterManager.player.FindChild(_Str+"(Clone)").GetComponentInChildren<HeroData>();
			_SkillCD = _Button.GetComponentInChildren<SkillCD>();
			
			_Data.skillCD = _SkillCD;
			
			_SkillCD.cost = _Data.cost;
			costLabel = _Button.GetComponentInChildren<UILabel>();
			costLabel.text = _Data.cost.ToString();
			
			CDTime(_SkillCD);
			
			SelectImage(_Button);
			
			EventDelegate.Add(_Button.onClick, _Data.StartJinengShoot);
			
			ItemManager._SkillList.Add(_SkillCD);
		}
		else
		{
			_Button.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reads _Str, so AddSkillButton must set it first. Each case looks up
	/// heroAttribute[heroIndex[_Str]].cdTime, so "Monv" gives index 2, and a name matching no case
	/// leaves cd.time unchanged.
	/// </summary>
	void CDTime(SkillCD cd)
	{
		switch (_Str)
		{
			case HUOQIANGSHOU:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case LIANJINSHI:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case MONV:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case JINGLING:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case RENOUGONGZHU:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case SHIMOZHAOHUANSHI:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case GEJI:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case MAONIANG:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
			case JISI:
				cd.time = ParameterManager.heroAttribute[heroIndex[_Str]].cdTime;
				break;
		}
	}

	/// <summary>
	/// Sets both the button's normal sprite and its "CD" child sprite to _Str + "Skill", e.g.
	/// "Geji" gives "GejiSkill".
	/// </summary>
	void SelectImage(UIButton btn)
	{
		btn.normalSprite = _Str+"Skill";
		skillCDImage = btn.transform.FindChild("CD").GetComponent<UISprite>();
		skillCDImage.spriteName = _Str+"Skill";
	}
}
