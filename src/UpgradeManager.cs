/*
 * Runs a three-tab upgrade window. Turning a toggle on shows only its page and displays the item
 * last chosen on that tab, and the arrows step through items with wrap-around. The open tab and
 * one index per tab are kept here, so returning to a tab shows the same item again. Houses and
 * SuperCombos are cleared on each tab change and when the window is destroyed.
 */
using UnityEngine;

/// <summary>
/// 升级界面管理(Prefabs/UI/UpgradeUI)：英雄、建筑、终极技能三个标签页，左右箭头翻看，关闭按钮
/// </summary>
public class UpgradeManager : MonoBehaviour {

    public UIToggle[] toggles;//标签页：0英雄 1建筑 2终极技能
    public HeroUpgrade heroUpgrade;//英雄页
    public HouseUpgrade houseUpgrade;//建筑页
    public SuperComboUpgrade superComboUpgrade;//终极技能页
    public UIButton lastButton;//向左箭头
    public UIButton nextButton;//向右箭头
    public UIButton closeButton;//关闭按钮

    public static UpgradeManager instance;

    private int page;//当前标签页
    private int heroID;//当前显示的英雄
    private int houseID;//当前显示的建筑
    private int superComboID;//当前显示的终极技能

    void Awake() {
        instance = this;
        // -1 means no page is open yet. Start checks it to see whether OpenHero already ran. Next
        // and Last do nothing while it is -1, since their switch has no matching case.
        page = -1;
        heroID = 0;
        houseID = 0;
        superComboID = 0;
        //为标签页和按钮添加监听事件
        EventDelegate.Add(toggles[0].onChange, OpenHero);
        EventDelegate.Add(toggles[1].onChange, OpenHouse);
        EventDelegate.Add(toggles[2].onChange, OpenSuperCombo);
        EventDelegate.Add(lastButton.onClick, Last);
        EventDelegate.Add(nextButton.onClick, Next);
        EventDelegate.Add(closeButton.onClick, Close);
    }

	// Use this for initialization
	void Start () {
        //各页的Awake都已执行后再填充界面，默认打开英雄页
        toggles[0].value = true;
        if (page != 0) {//标签本来就是选中的，onChange没有触发
            OpenHero();
        }
	}

    /// <summary>
    /// 只显示选中的页，并销毁其他页实例化出来的建筑和终极技能
    /// </summary>
    void ShowPage(int p) {
        page = p;
        heroUpgrade.gameObject.SetActive(p == 0);
        houseUpgrade.gameObject.SetActive(p == 1);
        superComboUpgrade.gameObject.SetActive(p == 2);
        // Both are cleared on every call, even when their own page opens. For that reason
        // OpenHouse and OpenSuperCombo call ChangeHouse or ChangeSuperCombo only after ShowPage.
        houseUpgrade.DeleteHouse();
        superComboUpgrade.DeleteSuperCombo();
    }

    void OpenHero() {
        // The page opens only when this toggle is on, so an onChange that turns it off does
        // nothing.
        if (toggles[0].value) {
            ShowPage(0);
            heroUpgrade.SetEvent();//升级按钮升级英雄
            heroUpgrade.SelectHero(heroID);
        }
    }

    void OpenHouse() {
        if (toggles[1].value) {
            ShowPage(1);
            houseUpgrade.SetEvent();//升级按钮升级建筑
            houseUpgrade.ChangeHouse(houseID);
        }
    }

    void OpenSuperCombo() {
        if (toggles[2].value) {
            ShowPage(2);
            heroUpgrade.CloseLevelUp();//终极技能没有升级，隐藏共用的升级按钮和价格
            superComboUpgrade.ChangeSuperCombo(superComboID);
        }
    }

    /// <summary>
    /// 向右箭头：当前页的下一个
    /// </summary>
    void Next() {
        switch (page) {
            case 0:
                // The hero page goes through NextHero, so the HeroTeachManager call runs on this
                // arrow too. Last steps heroes without that call.
                NextHero();
                break;
            case 1:
                // Wraps to the first after the last: with HouseCount 3, houseID 2 gives (2 + 1) %
                // 3 = 0.
                houseID = (houseID + 1) % ParameterManager.HouseCount;
                houseUpgrade.ChangeHouse(houseID);
                break;
            case 2:
                superComboID = (superComboID + 1) % ParameterManager.SuperComboCount;
                superComboUpgrade.ChangeSuperCombo(superComboID);
                break;
        }
    }

    /// <summary>
    /// 向左箭头：当前页的上一个
    /// </summary>
    void Last() {
        switch (page) {
            case 0:
                // RoleCount is added before subtracting 1 because C#'s % keeps the sign of the
                // left side. With heroID 0 and RoleCount 4, (0 + 4 - 1) % 4 = 3, the last hero,
                // whereas (0 - 1) % 4 would give -1.
                heroID = (heroID + ParameterManager.RoleCount - 1) % ParameterManager.RoleCount;
                heroUpgrade.SelectHero(heroID);
                break;
            case 1:
                houseID = (houseID + ParameterManager.HouseCount - 1) % ParameterManager.HouseCount;
                houseUpgrade.ChangeHouse(houseID);
                break;
            case 2:
                superComboID = (superComboID + ParameterManager.SuperComboCount - 1) % ParameterManager.SuperComboCount;
                superComboUpgrade.ChangeSuperCombo(superComboID);
                break;
        }
    }

    /// <summary>
    /// 下一个英雄(最后一个之后回到第一个)
    /// </summary>
    public void NextHero() {
        heroID = (heroID + 1) % ParameterManager.RoleCount;
        heroUpgrade.SelectHero(heroID);
        HeroTeachManager.instance.SelectHero();//新手教学：选择屋女
    }

    /// <summary>
    /// 关闭升级界面
    /// </summary>
    void Close() {
        Destroy(gameObject);
    }

    void OnDestroy() {
        //建筑和终极技能实例化在界面之外，界面关闭(包括返回键直接销毁)时一起销毁
        houseUpgrade.DeleteHouse();
        superComboUpgrade.DeleteSuperCombo();
    }
}
