/*
 * Drives the building upgrade screen: selecting a building, showing its names, images, skill texts
 * and current versus next-level stats, showing a model of unlocked buildings, and levelling them
 * up. ChangeHouse picks the attribute object by index, destroys the previous model and fills the
 * screen through Init and Upgrade. It then shows the lock, or instantiates the building's upgrade
 * prefab at this object's position. LevelUp charges the cost from useMoney, saves through
 * ParameterManager, redraws and writes the JSON save.
 */
using UnityEngine;

public class HouseUpgrade : MonoBehaviour {

    private GameObject housePrefab;
    /// <summary>
    /// Model on display; DeleteHouse destroys it before another is created.
    /// </summary>
    private GameObject house;
    public UILabel houseLevel;//建筑等级
    public UILabel passiveExplain;//被动技能解释
    public UILabel skillExplain;//技能解释
    public UILabel upMoney;//升级用钱
    public UISprite houseName;//建筑名字
    public UISprite houseSkillName;//建筑技能名
    public UISprite houseSkillImage;//建筑技能图片
    public UISprite housePassiveName;//建筑被动技能名

    public UITexture houseImage;//建筑图片

    public UILabel[] beforeLabels;//当前能力Label
    public UILabel[] afterLabels;//升级后能力Label
    public UISlider[] beforeSlider;//当前能力对应的Slider
    public UISlider[] afterSlider;//升级后能力对应的Slider

    public GameObject afterObject;//升级后属性值对比所有显示的对象
    public GameObject houseLock;//建筑解锁

    public UIButton levelUpButton;//升级按钮

    /// <summary>
    /// Building name copied in ChangeHouse and used for the image path and the skill icon.
    /// </summary>
    private string _Str;
    private int _ID;//英雄类型

    /// <summary>
    /// Cost per building index 0 to 2 and per current level 1 to 9, at column lv - 1; building 1 at
    /// level 4 costs 9000.
    /// </summary>
    private int[,] useMoney = new int[,] { 
        { 1000, 2000, 3500, 6000, 9000, 13000, 18000, 24000, 30000 }, 
        { 1500, 3000, 5500, 9000, 14000, 20000, 27000, 36000, 45000 }, 
        { 2500, 4500, 8000, 13500, 21000, 30000, 34000, 54000, 70000 }
    };//当前建筑物升级所需的钱
    private HouseAttribute attribute;

    public static HouseUpgrade initance;

    void Awake() {
        initance = this;
    }

	// Use this for initialization
	void Start () {
        // Building 0 is the default until ChangeHouse picks another.
        attribute = ParameterManager.houseAttribute[0];//获得建筑数据
	}

    /// <summary>
    /// 初始化建筑数据到界面
    /// </summary>
    private void Init() {
        houseName.spriteName = attribute.houseName + "Name";
        houseName.MakePixelPerfect();
        // Each name sprite is sized to its atlas size and then doubled.
        houseName.width *= 2;
        houseName.height *= 2;

        housePassiveName.spriteName = attribute.houseName + "PassiveName";
        housePassiveName.MakePixelPerfect();
        housePassiveName.width *= 2;
        housePassiveName.height *= 2;

        houseSkillName.spriteName = attribute.houseName + "SkillName";
        houseSkillName.MakePixelPerfect();
        houseSkillName.width *= 2;
        houseSkillName.height *= 2;

        houseImage.mainTexture = Resources.Load("Textures/HouseImage/" + _Str) as Texture;//加载建筑图片

        houseLevel.text = attribute.lv.ToString();
        passiveExplain.text = attribute.housePassiveSkills;

        houseSkillImage.spriteName = _Str + "Skill";
        skillExplain.text = attribute.houseSkillExplain;
    }

    /// <summary>
    /// 升级按钮点击事件监听
    /// </summary>
    public void SetEvent() {
        EventDelegate.Set(levelUpButton.onClick, LevelUp);
    }

    /// <summary>
    /// 选择建筑
    /// </summary>
    /// <param name="houseID"></param>
    public void ChangeHouse(int houseID) {
        _ID = houseID;
        attribute = ParameterManager.houseAttribute[_ID];
        _Str = attribute.houseName;
        // The old model goes before the new selection, whether or not the new building is
        // unlocked.
        DeleteHouse();
        Init();
        Upgrade();
        //判断是否已经解锁该建筑
        if (ParameterManager.houseUnlocked[_ID] != 1) {
            houseLock.SetActive(true);
            CloseLevelUp();
        }
        else {
            houseLock.SetActive(false);
            housePrefab = Resources.Load("Prefabs/House/"+attribute.houseName+"Upgrade") as GameObject;//加载建筑物
            house = Instantiate(housePrefab, transform.position, Quaternion.identity) as GameObject;//实例化建筑物
        }
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void Upgrade() {

        attribute.Init();
        beforeLabels[0].text = attribute.health.ToString();
        beforeSlider[0].value = attribute._Health;//获得当前生命值
        // skillForce shows as a percentage; Convert.ToInt16 rounds to the nearest integer with
        // halves going to the even value, so 0.125 gives 12%.
        beforeLabels[1].text = System.Convert.ToInt16(attribute.skillForce * 100f) + "%";//获得当前技能百分比
        beforeLabels[2].text = attribute.cdTime.ToString();
        beforeSlider[1].value = attribute._CDTime;//获得当前技能cd时间

        //判断建筑是否可以继续升级
        if (attribute.lv < 10)
        {
            OpenLevelUp();//打开升级条
            afterLabels[0].text = attribute.HealthUp().ToString();
            afterSlider[0].value = attribute._Health + 0.1f;//获得升级后生命值
            afterLabels[1].text = System.Convert.ToInt16(attribute.SkillForceUp() * 100f) + "%";//获得升级后技能百分比
            afterLabels[2].text = attribute.CDTimeUp().ToString();
            afterSlider[1].value = attribute._CDTime + 0.1f;//获得升级后技能cd
            upMoney.text = useMoney[_ID, attribute.lv - 1].ToString();//获得升级所需钱
        }
        else {
            CloseLevelUp();
        }
    }

    /// <summary>
    /// 销毁当前所显示的建筑
    /// </summary>
    public void DeleteHouse() {
        if (house != null) {
            Destroy(house);
        }
    }

    /// <summary>
    /// 关闭升级按钮
    /// </summary>
    public void CloseLevelUp() {
        afterObject.SetActive(false);
        upMoney.gameObject.SetActive(false);
        levelUpButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 打开升级按钮
    /// </summary>
    public void OpenLevelUp() {
        afterObject.SetActive(true);
        upMoney.gameObject.SetActive(true);
        levelUpButton.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 升级
    /// </summary>
    public void LevelUp() {
        // Charges the cost for the current level, then saves, redraws and writes the JSON save, in
        // that order.
        attribute.LevelUp(useMoney[_ID, attribute.lv - 1]);
        ParameterManager.SetLevelInfo(attribute);
        Init();
        Upgrade();   
        JsonManager.JsonWriter();     
    }
}
