/*
 * Runs the main menu scene through its windows: login choice, login form, menu, options, quit,
 * account change warning and about. Awake goes straight to the menu when a stored user exists and
 * picks the logo by language. Start loads the saved volumes into the sliders, binds every button,
 * and hides store, score, gift code, about and more according to flags in ParameterManager. Escape
 * either hands exit to the payment SDK or toggles the quit and options windows.
 */
using UnityEngine;
using System;

public class MainManager : MonoBehaviour {

[Serializable]
public struct LoginButtn
{
	public UIButton userBtn;
	public UIButton touristBtn;//游客登录
	public UIButton chanceBtn;//切换用户
	public UIInput userInput;
	public UIInput passwordInput;
	public UIButton loginBtn;
	public UIButton registBtn;
	public UIButton quitBtn;//退出输入
}

[Serializable]
public struct MenuButtn
{
	public UIButton gameStartBtn;
	public UIButton storeBtn;
	public UIButton bookBtn;
	public UIButton achiBtn;
	public UIButton scoreBtn;
	public UIButton optionBtn;
}

[Serializable]
public struct OptionButtn
{
	public UIButton bgmControl;//bgm开关
	public UIButton giftBtn;//领取码
	public UIButton upLoadBtn;

	public UISlider bgmValue;//bgm音量
	public UISlider seValue;//se音量

	public UILabel saveTime_Label;//最后一次保存数据的时间
}

public OptionButtn opBtn;
public MenuButtn menuBtn;
public LoginButtn loginBtn;
public UIInput giftInput;
public UILabel version;//版本号
public UILabel userNameLabel;//玩家姓名

public GameObject newAchievement;

private GameObject loginSelectWindow;

public GameObject menuWindow;//菜单主窗口
public GameObject loginWindow;//登陆窗口
public GameObject changeWarning;//切换账户警告窗口
public GameObject optionWindow;//选项窗口
public GameObject quitWindow;//退出窗口
public GameObject aboutWindow;//关于

public UIButton quit_Yes;//退出确认
public UIButton quit_No;//退出取消
public UIButton change_Yes;//切换账户确认
public UIButton change_No;//切换账户取消
public UIButton btn_about;//关于按钮
public UIButton btn_more;//更多按钮

public UITexture Logo;

private bool isBGM = true;

void Awake()
{
	// The login choice window is taken as the parent of the user button, so that button must sit
	// directly under it.
	loginSelectWindow = loginBtn.userBtn.transform.parent.gameObject;

	// A stored user skips the login windows; Start still runs afterwards and binds all buttons.
	if(RegistLogin.GetInstance().QueryUser())
	{
		LoginSuccess();
	}
	if (Logo) 
	{
		if(ParameterManager.language == GameInfo.Language.中文)
		{
			Logo.mainTexture = Resources.Load<Texture2D>("Textures/GameLogo");
		}
		else
		{
			Logo.mainTexture = Resources.Load<Texture2D>("Textures/GameLogo_ENG");
		}
	}
}

// Use this for initialization
void Start () {
	
	GetVolume();
	version.text = "版本号:" + ParameterManager.version;

	EventDelegate.Add(opBtn.bgmControl.onClick, new EventDelegate.Callback(BGMControl));
	EventDelegate.Add(opBtn.giftBtn.onClick, new EventDelegate.Callback(GetGift));
	EventDelegate.Add(opBtn.upLoadBtn.onClick,new EventDelegate.Callback(UpLoad));
	EventDelegate.Add(opBtn.bgmValue.onChange,new EventDelegate.Callback(SetBGMVolume));
	EventDelegate.Add(opBtn.seValue.onChange,new EventDelegate.Callback(SetSEVolume));

	EventDelegate.Add(menuBtn.gameStartBtn.onClick, new EventDelegate.Callback(GameStart));
	// Both callbacks are bound to the SceneManager instance fetched at this moment.
	EventDelegate.Add(menuBtn.bookBtn.onClick, new EventDelegate.Callback(SceneManager.GetInistance().ToBook));
	EventDelegate.Add(menuBtn.achiBtn.onClick, new EventDelegate.Callback(SceneManager.GetInistance().ToAchievement));
	EventDelegate.Add(menuBtn.optionBtn.onClick, new EventDelegate.Callback(OpenOptionWindow));

	// When on_off is false, the store and score buttons are hidden and get no handlers.
	if(ParameterManager.on_off)
	{
		EventDelegate.Add(menuBtn.storeBtn.onClick, new EventDelegate.Callback(SceneManager.GetInistance().ToStore));
		EventDelegate.Add(menuBtn.scoreBtn.onClick, new EventDelegate.Callback(SceneManager.GetInistance().ToScore));
	}
	else
	{
		menuBtn.storeBtn.gameObject.SetActive (false);
		menuBtn.scoreBtn.gameObject.SetActive (false);
	}

	if(!ParameterManager.convert_on_off)
	{
		giftInput.gameObject.SetActive(false);
	}

	EventDelegate.Add (loginBtn.userBtn.onClick, new EventDelegate.Callback(UserLogin));
	EventDelegate.Add (loginBtn.touristBtn.onClick, new EventDelegate.Callback(TouristLogin));
	// Set replaces any handlers already in the list, while the Add calls above append to it.
	EventDelegate.Set (loginBtn.loginBtn.onClick, new EventDelegate.Callback(Login));
	EventDelegate.Set (loginBtn.registBtn.onClick, new EventDelegate.Callback(Regist));
	EventDelegate.Set (loginBtn.chanceBtn.onClick, new EventDelegate.Callback(this.ChangeUser));
	EventDelegate.Set (loginBtn.quitBtn.onClick, new EventDelegate.Callback(QuitRegist));

	EventDelegate.Set (quit_Yes.onClick, new EventDelegate.Callback(QuitGame));
	EventDelegate.Set (quit_No.onClick, new EventDelegate.Callback(CancelQuitWindow));
	EventDelegate.Set (change_Yes.onClick, new EventDelegate.Callback(ConfirmChangeUser));
	EventDelegate.Set (change_No.onClick, new EventDelegate.Callback(CancelChangeWarning));

	// The about and more buttons exist only on this platform and are hidden elsewhere.
	if(ParameterManager.platform == GameInfo.IAP.AndroidDianxin)
	{
		EventDelegate.Add(btn_about.onClick, new EventDelegate.Callback(Btn_About));
		EventDelegate.Add(btn_more.onClick, new EventDelegate.Callback(Btn_More));
	}
	else
	{
		btn_about.gameObject.SetActive(false);
		btn_more.gameObject.SetActive(false);
	}
	ParameterManager.GetInfinitePhysicalValue();
}

void Btn_About()
{
	if(aboutWindow)
	{
		aboutWindow.SetActive(true);
	}
}

void Btn_More()
{
	Unipay.getInstance().Btn_more();
}

// Update is called once per frame
void Update () {
	if (Input.GetKeyDown (KeyCode.Escape)) 
	{
		// In this pay mode, Escape leaves exit handling to the payment SDK. Otherwise an open
		// options window closes first, and only when it is closed does Escape show or hide the
		// quit window.
		if ("mobiledianxinPay".Equals (ParameterManager.android_pay)) 
		{
			Debug.Log("moblie exit");
			Unipay.getInstance().callToPay ("exitGame", string.Empty);
		}
		else 
		{
			if(optionWindow.activeSelf == false)
			{
				if(quitWindow.activeSelf == false)
				{
					quitWindow.SetActive(true);
				}
				else
				{
					quitWindow.SetActive(false);
				}
			}
			else
			{
				optionWindow.SetActive(false);
			}
		}
	}
}

void UserLogin()
{
	loginSelectWindow.SetActive(false);
	loginWindow.SetActive (true);
}

void TouristLogin()
{
	// A guest is saved as user "temp" with an empty password and then goes straight to the menu.
	RegistLogin.GetInstance().SaveUser("temp", string.Empty);
	LoginSuccess();
}

void Regist()
{
	// The name and password are read from the inputs at click time; this manager is passed along
	// to the coroutine.
	StartCoroutine(RegistLogin.GetInstance().WWWRegister(loginBtn.userInput.value, loginBtn.passwordInput.value,this));
}

void Login()
{
	StartCoroutine(RegistLogin.GetInstance().WWWLogin(loginBtn.userInput.value, loginBtn.passwordInput.value,this));
}

void UpLoad()
{
	StartCoroutine(RegistLogin.GetInstance().UpLoad(true));
}

public void LoginSuccess()
{
	loginSelectWindow.SetActive(false);
	loginWindow.SetActive(false);
	menuWindow.SetActive (true);

	// The new achievement badge is hidden when the count is 0, and nothing here shows it again.
	if(AchievementSystem.newAchievement == 0)
	{
		newAchievement.SetActive(false);
	}
}

void QuitRegist()
{
	loginWindow.SetActive(false);
	loginSelectWindow.SetActive (true);
	// Clears both fields, so the next login starts empty.
	loginBtn.userInput.value = null;
	loginBtn.passwordInput.value = null;
}

void ChangeUser()
{
	// A registered user must confirm the change first. A guest returns to the login choice
	// directly, and the stored user is not deleted.
	if(!RegistLogin.GetInstance().QueryTourist())
	{
		changeWarning.SetActive(true);
	}
	else
	{
		menuWindow.SetActive(false);
		optionWindow.SetActive(false);
		QuitRegist();
	}
}

/// <summary>
/// Confirmed: the stored user is removed and the login choice shows, as for a guest.
/// </summary>
void ConfirmChangeUser()
{
	RegistLogin.GetInstance().DelectUser();
	changeWarning.SetActive(false);
	menuWindow.SetActive(false);
	optionWindow.SetActive(false);
	QuitRegist();
}

void CancelChangeWarning()
{
	changeWarning.SetActive(false);
}

void OpenOptionWindow()
{
	if(RegistLogin.GetInstance().QueryTourist())
	{
		userNameLabel.text = "用户名:游客";
	}
	else
	{
		userNameLabel.text = "用户名:" + ParameterManager.userName;
	}
	// Shows the stored time of the last save as it is, without formatting.
	opBtn.saveTime_Label.text = ParameterManager.saveDataTime;
	optionWindow.SetActive(true);
}

void CloseOptionWindow()
{
	optionWindow.SetActive(false);
}

void SetBGMVolume()
{
	SoundManager.instance.SetBGMVolume(opBtn.bgmValue.value);
}

void SetSEVolume()
{
	SoundManager.instance.SetSEVolume(opBtn.seValue.value);
}

/// <summary>
/// isBGM takes the stored mute flag and BGMControl then flips it. For example, a stored true mutes
/// the sound, sets isBGM to false and shows the off sprite, so isBGM ends up as the opposite of the
/// mute state.
/// </summary>
void GetVolume()
{
	opBtn.bgmValue.value = SoundManager.instance.GetBGMVolume();
	opBtn.seValue.value = SoundManager.instance.GetSEVolume();
	isBGM = SoundManager.instance.GetSoundMute();
	BGMControl();
}

void GameStart()
{
	// Records a start event before moving to the select scene.
	CountlyManager.Emit("开始",1,0);
	SceneManager.GetInistance().ToSelectScene();
}

void GetGift()
{
	// Sends whatever text is in the gift input at click time.
	StartCoroutine(GiftCard.GetInstance().GetGift(giftInput.value));
}

void BGMControl()
{
	// isBGM true means sound is playing, so a click mutes it; the sprite follows the new state.
	if(isBGM)
	{
		SoundManager.instance.SetSoundMute(true);
		isBGM = false;
		opBtn.bgmControl.normalSprite = "Main_BGMoff"; 
	}
	else
	{
		SoundManager.instance.SetSoundMute(false);
		isBGM = true;
		opBtn.bgmControl.normalSprite = "Main_BGMon"; 
	}
}

void QuitGame()
{
	Application.Quit ();
}

void CancelQuitWindow()
{
	quitWindow.SetActive (false);
}

}
