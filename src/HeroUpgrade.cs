/*
 * Drives the hero upgrade screen: picking a hero, showing its art, skill text and current versus
 * next-level stats, buying locked heroes with gold or the premium currency, and levelling up.
 * SelectHero is the entry point. It points ParameterManager's current hero record and attribute
 * object at the chosen index. Init then fills names and images, and Upgrade fills stats and the
 * cost from useMoney. A hero not yet owned gets prices and buy buttons; an owned hero gets the
 * mode window and HeroSkillMode.Init. Each successful purchase or level-up saves through
 * ParameterManager, redraws the screen and writes the JSON save.
 */
using UnityEngine;
using LitJson;

public class HeroUpgrade : MonoBehaviour {

    public UISprite heroName;//英雄名字
    public UISprite heroSkillImage;//技能图标
    public UISprite heroSkillName;//技能名字
    public UITexture heroImageHigh;//英雄第一人称视角
    public UITexture headImage;//头像
    public UIButton buyHeroButton;
    public UIButton rmbBuyHeroButton;
    public UIButton levelUpButton;//升级按钮

    public UILabel lvLabel;//英雄等级
    public UILabel upMoney;//升一级要花的钱
    public UILabel skillExplain;//技能解释
    public UILabel heroPriceLabel;//英雄价格
    public UILabel heroRMBLabel;//英雄钻石价格

    public GameObject modeSelectWindow;//模式选择窗口
    public UILabel[] beforeLabels;//当前信息Label
    public UILabel[] afterLabels;//升级后信息Label
    public UISlider[] beforeSlider;//当前信息Slider
    public UISlider[] afterSlider;//升级后信息Slider
    public GameObject afterObject;//所有升级后差异指示

    /// <summary>
    /// Skill text with its * placeholder filled in by Upgrade.
    /// </summary>
    private string _Explain;
    /// <summary>
    /// Index of the selected hero, used for ParameterManager arrays and as the row of useMoney.
    /// </summary>
    private int _ID;

    /// <summary>
    /// Level-up cost, one row per hero index 0 to 8 and one column per current level 1 to 9, read
    /// as useMoney[_ID, lv - 1]; hero 2 at level 3 costs 2500.
    /// </summary>
    private int[,] useMoney = new int[,] { 
        { 300, 800, 2000, 3500, 6000, 9000, 12000, 16000, 20000 }, 
        { 400, 1000, 2200, 4000, 6500, 10000, 13000, 17500, 22000 }, 
        { 500, 1300, 2500, 4500, 7000, 11500, 14500, 19000, 24000 }, 
        { 650, 1500, 2800, 5000, 8000, 13000, 16000, 22000, 28000 }, 
        { 800, 1800, 3200, 6500, 10000, 15000, 19000, 27000, 33000 },
        { 1000, 2100, 4000, 8000, 12500, 18000, 24500, 32000, 40500 },
        { 1500, 3000, 5000, 11000, 15000, 20000, 28000, 37000, 50000 },
        { 1500, 3000, 5000, 11000, 15000, 20000, 28000, 37000, 50000 },
        {1500, 3000, 5000, 11000, 15000, 20000, 28000, 37000, 50000}
    };//升级用钱

    private int heroPrice;//英雄价格
    private int heroRMB;//英雄钻石价格

    private HeroAttribute attribute;//英雄属性类
    private HeroMessageData data;//英雄信息

    /// <summary>
    /// Premium price last shown; RMBBuyHero reads the price again before charging.
    /// </summary>
    private int price;

    /// <summary>
    /// Set in Awake; HeroSkillMode calls SetModePower through it.
    /// </summary>
    public static HeroUpgrade initance;

    void Awake() {
        initance = this;
        _ID = 0;
        //为按钮添加监听事件
        EventDelegate.Add(this.buyHeroButton.onClick, BuyHero);
        EventDelegate.Add(this.rmbBuyHeroButton.onClick, RMBBuyHero);
    }

	// Use this for initialization
	void Start () {
        //从ParameterManager类中获得英雄信息
        ParameterManager._HeroMessage = ParameterManager.heroMessage[_ID];
        ParameterManager._HeroAttribute = ParameterManager.heroAttribute[_ID];

        attribute = ParameterManager._HeroAttribute;//初始化英雄属性类
	}

    /// <summary>
    /// 初始化英雄信息将数据传输到界面上
    /// </summary>
    public void Init() {
        //获得英雄数据
        data = ParameterManager._HeroMessage;
        attribute = ParameterManager._HeroAttribute;

        //设置英雄名字
        heroName.spriteName = data.heroName + "Name";
        heroName.MakePixelPerfect();
        // MakePixelPerfect sizes the sprite to its atlas size, and the doubling shows it at twice
        // that size.
        heroName.width *= 2;
        heroName.height *= 2;

        //加载不同英雄的头像
        heroImageHigh.mainTexture = Resources.Load("Textures/HeroArt/" + data.heroName + "Image") as Texture2D;
        headImage.mainTexture = Resources.Load("Textures/HeroImage/" + data.heroName) as Texture2D;

        //设置英雄技能名字
        heroSkillName.spriteName = data.heroName + "SkillName";
        heroSkillName.MakePixelPerfect();
        heroSkillName.width *= 2;
        heroSkillName.height *= 2;

        //设置英雄技能图标
        heroSkillImage.spriteName = data.heroName + "Skill";

        //初始化时隐藏解锁按钮
        buyHeroButton.gameObject.SetActive(false);
        rmbBuyHeroButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void Upgrade() {

        // Recomputes the attribute values for the current level before any of them is read.
        attribute.Init();
        // Every * in the skill text becomes power times skillForce rounded to a whole number;
        // power 120 with skillForce 1.5 gives 180.
        _Explain = data.skillExplain.Replace("*", (attribute.power * attribute.skillForce).ToString("f0"));//格式化技能解释
        skillExplain.text = _Explain;
        lvLabel.text = attribute.lv.ToString();

        // Fills the power label pair at index 0; the rest of this method fills indexes 1 to 3.
        SetModePower(data);//设置英雄攻击力

        beforeSlider[0].value = attribute._Power;
        beforeLabels[1].text = attribute.speed.ToString("f0");
        beforeSlider[1].value = attribute._Speed;
        beforeLabels[2].text = attribute.cdTime.ToString("f0");
        beforeSlider[2].value = attribute._CDTime;
        beforeLabels[3].text = (attribute.power * attribute.skillForce).ToString("f0");
        beforeSlider[3].value = attribute._SkillPower;//获得并显示当前属性值

        // Level 10 is the cap; below it the preview and cost show, and lv - 1 indexes columns 0 to
        // 8 of useMoney.
        if (attribute.lv < 10)
        {
            OpenLevelUp();
            // Preview bars sit 0.1 above the current bar values.
            afterSlider[0].value = attribute._Power + 0.1f;
            afterLabels[1].text = attribute.SpeedUp().ToString("f0");
            afterSlider[1].value = attribute._Speed + 0.1f;
            afterLabels[2].text = attribute.CDTimeUp().ToString("f0");
            afterSlider[2].value = attribute._CDTime + 0.1f;
            afterLabels[3].text = attribute.SkillUp().ToString("f0");
            afterSlider[3].value = attribute._SkillPower + 0.1f;//当英雄性能未达到上限后，计算升级后的属性值
            upMoney.text = useMoney[_ID, attribute.lv - 1].ToString();//获得升级需要的钱
        }
        else
        {
            CloseLevelUp();
        }
    }

    /// <summary>
    /// 设置英雄不同模式下的攻击力
    /// </summary>
    /// <param name="msg"></param>
    public void SetModePower(HeroMessageData msg) {
        //模式伤害系数
        float factor = 0;
        switch (msg.mode) {
            case AttackMode.DefaultMode:
                factor = attribute.mode1Factor;
                break;
            case AttackMode.ExtendMode1:
                factor = attribute.mode2Factor;
                break;
            case AttackMode.ExtendMode2:
                factor = attribute.mode3Factor;
                break;
        }
        beforeLabels[0].text = (attribute.power * factor).ToString("f0");
        // Next-level power is PowerUp(lv) plus lv + 1, scaled by the same mode factor as the
        // current value.
        afterLabels[0].text = ((attribute.PowerUp(attribute.lv) + attribute.lv + 1) * factor).ToString("f0");
    }

    /// <summary>
    /// 升级UI界面选择英雄
    /// </summary>
    /// <param name="heroID"></param>
    public void SelectHero(int heroID) {
        _ID = heroID;//获得选择的英雄的ID
        //根据选择的英雄类型获得类的属性信息
        ParameterManager._HeroMessage = ParameterManager.heroMessage[_ID];
        ParameterManager._HeroAttribute = ParameterManager.heroAttribute[_ID];
        Init();//从ParameterManager类获得英雄数据
        Upgrade();//根据英雄数据，设置英雄属性
        //如果英雄未被解锁
        if (ParameterManager.roleUnlocked[_ID] != 1) {
            //将英雄设置为灰色
            heroImageHigh.color = Color.black;
            heroPrice = ParameterManager.heroMessage[_ID].price;//获得英雄的价格
            heroPriceLabel.text = heroPrice.ToString();//显示英雄的价格
            heroRMB = ParameterManager.heroMessage[_ID].rmb;//获得英雄的价格
            heroRMBLabel.text = heroRMB.ToString();//显示英雄的价格
            price = heroRMB;
            // Upgrade may have opened the level-up controls, so they are closed again for a hero
            // not yet owned.
            CloseLevelUp();//关闭升级按钮
            modeSelectWindow.SetActive(false);
            // Gold purchase shows only for indexes below 7; the premium button needs
            // ParameterManager.on_off and never shows for index 1.
            if (_ID < 7)
            {
                buyHeroButton.gameObject.SetActive(true);//打开解锁按纽
            }
            if (ParameterManager.on_off && _ID != 1)
            {
                rmbBuyHeroButton.gameObject.SetActive(true);
            }
        }
        else {//英雄已解锁
            heroImageHigh.color = Color.white;
            modeSelectWindow.SetActive(true);//打开模式选择窗口
            HeroSkillMode.instance.Init();//初始化英雄模式
        }
    }

    /// <summary>
    /// 购买英雄的点击事件监听
    /// </summary>
    public void BuyHero()
    {
        // unlocked is separate from roleUnlocked and decides whether the hero may be bought at
        // all; without it a warning pops up.
        if (ParameterManager.unlocked[_ID] == 1)
        {
            //如果剩余钱大于英雄价格
            if (ParameterManager.SetGold(-heroPrice))
            {
                ParameterManager.SetRoleInfo(_ID);//保存英雄解锁信息
                // Selecting the same hero again redraws it as owned before the save is written.
                SelectHero(_ID);
                HeroTeachManager.instance.BuyHero();
                JsonManager.JsonWriter();
            }
        }
        else
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("英雄未解锁，请完成成就");
        }
    }
    public int GetHeroPrice(int i)
    {
        return ParameterManager.heroMessage[i].rmb;
    }
    public void RMBBuyHero()
    {
        // Reads the price again from the hero list instead of using the field set in SelectHero.
        price = GetHeroPrice(_ID);
        if (ParameterManager.SetRing(-price))
        {
            ParameterManager.SetRoleInfo(_ID);//保存英雄解锁信息
            ParameterManager.SetRoleUnlockInfo(_ID);
            // Heroes from index 7 up also get two SetModeInfo calls, with first arguments 1 and 2,
            // which the gold path does not make.
            if (_ID >= 7)
            {
                ParameterManager.SetModeInfo(1, 1, _ID);
                ParameterManager.SetModeInfo(2, 1, _ID);
            }
            SelectHero(_ID);
            JsonManager.JsonWriter();
        }
    }

    /// <summary>
    ///  为升级英雄等级按钮添加事件监听
    /// </summary>
    public void SetEvent() {
        // Set replaces earlier delegates, so calling this again does not add a second LevelUp.
        EventDelegate.Set(levelUpButton.onClick, LevelUp);
    }

    /// <summary>
    /// 关闭升级英雄等级
    /// </summary>
    public void CloseLevelUp() {
        afterObject.SetActive(false);
        upMoney.gameObject.SetActive(false);
        levelUpButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开升级等级
    /// </summary>
    public void OpenLevelUp() {
        afterObject.SetActive(true);
        upMoney.gameObject.SetActive(true);
        levelUpButton.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 升级事件监听
    /// </summary>
    public void LevelUp() {//升级英雄
        // Charges the cost for the current level; the button is hidden at level 10, which keeps lv
        // - 1 within the nine columns.
        attribute.LevelUp(useMoney[_ID, attribute.lv - 1]);//减去升级所花费的钱
        ParameterManager.SetLevelInfo(attribute);//保存升级后的属性
        // Init and Upgrade run again to show the new level before the save is written.
        Init();
        Upgrade();
        HeroTeachManager.instance.UpgradeHero();
        JsonManager.JsonWriter();
    }
}
