/*
 * Shows the three attack-mode toggles for the current hero, marks locked modes, and saves
 * whichever mode the player turns on. Init reads the shared hero record from ParameterManager,
 * sets the lock sprites and mode icons, then turns on the toggle of the saved mode. Turning a
 * toggle on writes the mode into that record and into the hero list entry. It then asks
 * HeroUpgrade to redraw the mode-scaled power and stores the choice as 1, 2 or 3. Pressing a
 * button fills the explanation labels, and FixedUpdate opens the explanation window once the press
 * has been held past half a second.
 */
using UnityEngine;


public class HeroSkillMode : MonoBehaviour {

    public UISprite mode_1_Lock;//模式1锁
    public UISprite mode_2_Lock;//模式2锁

    public UILabel modeName;//模式名字
    public UILabel modeExplain;//模式解释

    public GameObject modeExplainWindow;//模式解释窗口

    public UIToggle[] modeButton;//模式按钮

    /// <summary>
    /// Set in Awake; HeroUpgrade.SelectHero calls Init through it for heroes the player owns.
    /// </summary>
    public static HeroSkillMode instance;//HeroSkillMode脚本的静态引用

    /// <summary>
    /// Icon sprites of the three buttons, in button order, taken from each button's ModeSprite
    /// child.
    /// </summary>
    private UISprite[] heroModes;//英雄模式Sprite
    private HeroMessageData data;//英雄信息
    /// <summary>
    /// Seconds the current press has lasted; reset to zero on every step without an active press.
    /// </summary>
    private float pressTime;//按下按钮的时间
    private bool isPress;//是否按下按钮

    void Awake() {
        instance = this;//静态引用赋值
        modeExplainWindow.SetActive(false);
        pressTime = 0;
        //初始化英雄模式Sprite
        heroModes = new UISprite[3];
        // Needs at least three toggles in modeButton, each with a child named ModeSprite.
        heroModes[0] = modeButton[0].transform.FindChild("ModeSprite").GetComponent<UISprite>();
        heroModes[1] = modeButton[1].transform.FindChild("ModeSprite").GetComponent<UISprite>();
        heroModes[2] = modeButton[2].transform.FindChild("ModeSprite").GetComponent<UISprite>();
        //为3个模式按钮添加事件监听
        EventDelegate.Add(modeButton[0].onChange, SelectDefaultMode);
        EventDelegate.Add(modeButton[1].onChange, SelectExtendMode1);
        EventDelegate.Add(modeButton[2].onChange, SelectExtendMode2);
        //为3个模式按钮添加点击事件监听
        UIEventListener.Get(modeButton[0].gameObject).onPress = OpenExplainWindow;
        UIEventListener.Get(modeButton[1].gameObject).onPress = OpenExplainWindow;
        UIEventListener.Get(modeButton[2].gameObject).onPress = OpenExplainWindow;
    }

    void FixedUpdate()
    {
        // Runs on the fixed step, where Time.deltaTime gives the fixed interval, so pressTime adds
        // up held time step by step.
        if (isPress)
        {
            pressTime += Time.deltaTime;
            // Holding longer than 0.5 s opens the window once; on release isPress is false, and
            // the else branch hides the window and resets the timer.
            if (pressTime > 0.5f && !modeExplainWindow.activeSelf)
            {
                modeExplainWindow.SetActive(true);
            }
        }
        else
        {
            modeExplainWindow.SetActive(false);
            pressTime = 0;
        }
        
    }

    /// <summary>
    /// 初始化英雄模式信息
    /// </summary>
    public void Init() {
        //从ParameterManager类中获得英雄的相关信息
        data = ParameterManager._HeroMessage;

        //根据英雄的解锁情况显示模式解锁的Sprite
        mode_1_Lock.enabled = !data.isMode1;
        mode_2_Lock.enabled = !data.isMode2;
        //根据英雄名字设置不同的模式Sprite
        heroModes[0].spriteName = data.heroName + "mode1";
        if (data.isMode1) {
            heroModes[1].spriteName = data.heroName + "mode2";
        }
        else {
            heroModes[1].spriteName = "NoMode";
        }
        if (data.isMode2) {
            heroModes[2].spriteName = data.heroName + "mode3";
        }
        else {
            heroModes[2].spriteName = "NoMode";
        }

        //设置模式
        ReastMode();
    }

    /// <summary>
    /// 选择默认模式
    /// </summary>
    public void SelectDefaultMode() {
        // The mode is set before SelectMode and SetModePower so that both use the new value; 1 is
        // the stored number for the default mode.
        if (modeButton[0].value) {
            data.mode = AttackMode.DefaultMode;//设置模式
            SelectMode();
            HeroUpgrade.initance.SetModePower(data);
            //保存模式设置
            ParameterManager.SetHeroModeInfo(data.heroName, 1);
        }
    }

    /// <summary>
    /// 选择扩展模式1
    /// </summary>
    public void SelectExtendMode1() {
        if (modeButton[1].value) {
            data.mode = AttackMode.ExtendMode1;//设置模式
            SelectMode();
            HeroUpgrade.initance.SetModePower(data);
            //保存模式设置
            ParameterManager.SetHeroModeInfo(data.heroName, 2);
        }
    }

    /// <summary>
    /// 选择扩展模式2
    /// </summary>
    public void SelectExtendMode2() {
        if (modeButton[2].value) {
            data.mode = AttackMode.ExtendMode2;//设置模式
            SelectMode();
            HeroUpgrade.initance.SetModePower(data);
            //保存模式设置
            ParameterManager.SetHeroModeInfo(data.heroName, 3);
        }
    }

    /// <summary>
    /// 模式按钮选择窗口的开关
    /// </summary>
    /// <param name="o"></param>
    /// <param name="flag"></param>
    void OpenExplainWindow(GameObject o, bool flag)
    {
        // onPress passes true on press and false on release, which drives the FixedUpdate timer.
        isPress = flag;
        GetModeExplain(o.name);
    }


    /// <summary>
    /// 根据英雄试用不同的模式
    /// </summary>
    void SelectMode() {
        // Copies the chosen mode into the list slot for that hero name, indexes 0 to 6; any other
        // name changes nothing.
        switch (data.heroName) {
            case "Huoqiangshou":
                ParameterManager.heroMessage[0].mode = data.mode;
                break;
            case "Lianjinshi":
                ParameterManager.heroMessage[1].mode = data.mode;
                break;
            case "Monv":
                ParameterManager.heroMessage[2].mode = data.mode;
                break;
            case "Jinglinggongshou":
                ParameterManager.heroMessage[3].mode = data.mode;
                break;
            case "Renougongzhu":
                ParameterManager.heroMessage[4].mode = data.mode;
                break;
            case "Shimozhaohuanshi":
                ParameterManager.heroMessage[5].mode = data.mode;
                break;
            case "Geji":
                ParameterManager.heroMessage[6].mode = data.mode;
                break;
                
        }
    }

    /// <summary>
    /// 获取英雄不同模式的解释
    /// </summary>
    /// <param name="str"></param>
    public void GetModeExplain(string str) {
        // Button names Mode1, Mode2 and Mode3 map to the default, first and second extension
        // texts; any other name leaves the labels as they were.
        switch (str) {
            case "Mode1":
                modeName.text = data.mode_default_name;
                modeName.MakePixelPerfect();
                modeExplain.text = data.mode_default_explain;
                break;
            case "Mode2":
                modeName.text = data.mode_1_name;
                modeName.MakePixelPerfect();
                modeExplain.text = data.mode_1_explain;
                break;
            case "Mode3":
                modeName.text = data.mode_2_name;
                modeName.MakePixelPerfect();
                modeExplain.text = data.mode_2_explain;
                break;
        }
    }

    /// <summary>
    /// 还原英雄模式
    /// </summary>
    void ReastMode() {
        // When this turns a toggle on, its onChange handler above runs, so restoring the UI also
        // saves the mode again and redraws power.
        switch (data.mode) {
            case AttackMode.DefaultMode:
                modeButton[0].value = true;
                break;
            case AttackMode.ExtendMode1:
                modeButton[1].value = true;
                break;
            case AttackMode.ExtendMode2:
                modeButton[2].value = true;
                break;
        }
    }
}
