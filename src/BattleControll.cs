/*
 * Drives the battle HUD. Awake picks which stage, wave and progress widgets are shown from the
 * current level and stage ids, and Listener copies the live values from ParameterManager into the
 * labels and sliders. StartBattle opens the battle window, places the house and starts the
 * skill-button setup in btnControll. Setters for widgets that a mode hides check activeSelf first,
 * so Listener can call every setter in every mode.
 */
using UnityEngine;

public class BattleControll : MonoBehaviour {

	public UILabel score_Label;
	public UILabel gold_Label;
	public UILabel comb_Label;
	public UILabel item1Num_Label;
	public UILabel item2Num_Label;
	public UILabel skillPoint_Label;
	public UILabel stage_Label;
	public UILabel wave_Label;
	
	public UISlider progress_Slider;
	public UISlider healthPoint_Slider;
	public UISlider guardStoneHealth_Slider;

	public UISprite comb_Sprite;
	
	public ButtonController btnControll;

	public GameObject battleWindow;
	public GameObject healthWarning;
	
	public static Animator combo;
	
	public static ItemData item1;
	public static ItemData item2;
	
	public static BattleControll instance;
	
	GameObject _Progress;
	Vector3 _ProgressPos;
	
	Color healthColor;
	GameObject progressThumb;
	// Use this for initialization
	void Awake () 
	{
		instance = this;
		
		// The -2/-2 pair hides only the stage label; -1/-1 also shows the wave label and hides the
		// progress slider, which SetWave and SetProgress then honour.
		if(ParameterManager.nowLevelId==-2 && ParameterManager.nowStageId==-2)
		{
			stage_Label.gameObject.SetActive(false);
		}
		else if(ParameterManager.nowLevelId==-1 && ParameterManager.nowStageId==-1)
		{
			stage_Label.gameObject.SetActive(false);
			wave_Label.gameObject.SetActive(true);
			progress_Slider.gameObject.SetActive(false);
		}
		else
		{
			// Ids are zero-based, so level 0, stage 3 shows "1-4".
			stage_Label.text = (ParameterManager.nowLevelId+1).ToString() + "-"+ (ParameterManager.nowStageId+1).ToString();
		}

		combo = comb_Label.GetComponent<Animator>();
	}

	public void Listener()
	{
		SetWave(ParameterManager.endlessWave);
		
		SetProgress(ParameterManager.GetGameProgress());
		
		SetHealthPoitn(ParameterManager.GetPlayerHealth());
		
		SetGuardStone(ParameterManager.GetGuardStoneHealth());
		
		SetScore(ParameterManager.GetGameScore());
		
		SetGold(ParameterManager.GetBattleGold());
		
		SetComb(ParameterManager.GetComb());
		
		SetCombAlpha();
		
		SetItem1Num();
		
		SetItem2Num();
		
		SetSkillPoint();
	}
	
	public void StartBattle()
	{
		battleWindow.SetActive(true);
		
		InstantiateHouse.instance.InsHouse();
		
		// ButtonController is not a MonoBehaviour, so its coroutine is started on this component.
		StartCoroutine(btnControll.AddController());
	}


	public void SetScore(int num)
	{
		score_Label.text = num.ToString();
	}
	
	public void SetGold(int num)
	{
		gold_Label.text = num.ToString();
	}
	
	public void SetWave(int num)
	{
		if(wave_Label.gameObject.activeSelf)
		{
			wave_Label.text = "Wave "+num;
		}
	}
	
	public void SetProgress(float num)
	{
		if(progress_Slider.gameObject.activeSelf)
		{
			progress_Slider.value = num;
		}
	}
	
	public void AddProgress(float num, string thumb)
	{
		// Each call instantiates a new marker prefab from Resources/Prefabs/Button; _Progress
		// keeps only a reference to the latest one.
		progressThumb = Resources.Load("Prefabs/Button/"+thumb) as GameObject;
		
		// num is a float, so 30 with maxStateProgress 120 gives 0.25.
		progress_Slider.value = num/ParameterManager.maxStateProgress;
		
		// The marker goes at the Thumb's world position, read after the new value is set, and is
		// then parented to the slider with unit scale.
		_ProgressPos = progress_Slider.transform.FindChild("Thumb").position;
		
		_Progress = Instantiate(progressThumb) as GameObject;
		_Progress.transform.parent = progress_Slider.transform;
		
		_Progress.transform.position = _ProgressPos;
		
		_Progress.transform.localScale = Vector3.one;
	}
	
	public void  SetHealthPoitn(float num)
	{
		healthPoint_Slider.value = num;
		// Red rises and green falls as health drops: 1 gives (0,2,0), 0.5 gives (1,1,0) and 0
		// gives (2,0,0).
		healthColor = new Color((1.0f - num) * 2.0f, num * 2.0f , 0.0f);
		
		
		healthPoint_Slider.foregroundWidget.color = healthColor;
		
		
		
		// The warning turns on below 0.3 and off at or above it, and is toggled only when its
		// state actually changes.
		if(num<0.3f)
		{
			if(!healthWarning.activeSelf)
			{
				healthWarning.SetActive(true);
			}
		}
		else
		{
			if(healthWarning.activeSelf)
			{
				healthWarning.SetActive(false);
			}
		}
	}
	
	public void SetGuardStone(float num)
	{
		// With isGuardStone under 2 the slider is hidden on the first call; later calls reach the
		// else branch and only set the hidden slider's value.
		if(ParameterManager.isGuardStone<2 && guardStoneHealth_Slider.gameObject.activeSelf)
		{
			guardStoneHealth_Slider.gameObject.SetActive(false);
		}
		else
		{
			guardStoneHealth_Slider.value = num;
		}
	}
	
	public void SetComb(int num)
	{
		comb_Label.text = num.ToString();
	}
	
	public void SetCombAlpha()
	{
		comb_Sprite.alpha = ParameterManager.GetCombAlpha();
	}
	
	public void  SetItem1Num()
	{
		// item1 and item2 are static and may be unset, in which case the label keeps its current
		// text.
		if(item1 != null)
		{
			item1Num_Label.text = item1.itemNum.ToString();
		}
	}
	
	public void  SetItem2Num()
	{
		if(item2 != null)
		{
			item2Num_Label.text = item2.itemNum.ToString();
		}
	}
	
	public void SetSkillPoint()
	{
		// Shown as "X" plus the count, e.g. "X3".
		skillPoint_Label.text = "X" + ParameterManager.GetSkillPoint().ToString();
	}
}
