/// <summary>
/// 选择关卡界面.
/// </summary>
using UnityEngine;
 
/// <summary>
/// Chapter and stage selection screen. It binds the navigation buttons, marks which chapters are
/// unlocked, shows star totals per chapter and enables the stage buttons. For the gold and endless
/// modes it sets nowLevelId and nowStageId before loading.
/// </summary>
public class SelectLevelManager : MonoBehaviour
{
    public UIToggle[] selectLevel;
    public GameObject selectWindow;//设置要带的装备界面
    public GameObject[] manga;
    public UIButton[] CampaignBtns;
    public UILabel endlessScore;//无限模式最高积分
    public UILabel consumedLabel;
    public UIButton upgradeBtn;//升级系统
    public UIButton goldBtn;//金币
    public UIButton ringBtn;//钻石商店
    public UIButton gameStartBtn;
    public UIButton mangaBtn;
    public UIButton backBtn;
    /// <summary>
    /// Set in Awake.
    /// </summary>
    public static SelectLevelManager instance;
    private int[] starSum;
    private UILabel[] starSumLabel;
     
    void Awake()
    {
        instance = this;
        // Called before the star totals are read below.
        ParameterManager.GetStageInfo();
        selectWindow.SetActive(false);//设置装备窗口
        EventDelegate.Add(selectLevel[0].onChange, SelectLevel1);//切换到第一关
        EventDelegate.Add(selectLevel[1].onChange, SelectLevel2);
        EventDelegate.Add(selectLevel[2].onChange, SelectLevel3);
        EventDelegate.Add(CampaignBtns[0].onClick, SelectGoldStage);//金币关卡
        EventDelegate.Add(CampaignBtns[1].onClick, SelectEndlessStage);//无限模式关卡
        EventDelegate.Add(CampaignBtns[2].onClick, SelectQidai);//旗带关卡
        EventDelegate.Add(upgradeBtn.onClick, SceneManager.GetInistance().ToUpgrade);//升级商店
        EventDelegate.Add(gameStartBtn.onClick, SceneManager.GetInistance().ToLoading);//角色改造界面
        // The store buttons are bound only when on_off is set; otherwise both are hidden.
        if (ParameterManager.on_off)//如果开启了
        {
            EventDelegate.Add(goldBtn.onClick, SceneManager.GetInistance().ToStore);//商店
            EventDelegate.Add(ringBtn.onClick, SceneManager.GetInistance().ToStore);//商店
        }
        else
        {
            goldBtn.gameObject.SetActive(false);
            ringBtn.gameObject.SetActive(false);
        }
        EventDelegate.Add(mangaBtn.onClick, OpenManga);
        EventDelegate.Add(backBtn.onClick, SceneManager.GetInistance().ToMain);
        // Turns on the toggle of the highest unlocked chapter, so levelUnlocked must be less than
        // selectLevel.Length.
        selectLevel[ParameterManager.levelUnlocked].value = true;//选择关卡的开锁
        // Endless mode stays locked until chapter 0 is passed, which the text shows as clearing
        // 1-12.
        if (ParameterManager.levelUnlocked == 0)
            endlessScore.text = "通过1-12解锁";
        else
            endlessScore.text = "最高分： " + ParameterManager.endlessHighScore;
 
        starSumLabel = new UILabel[selectLevel.Length];
        starSum = new int[selectLevel.Length];
        for (int i = 0; i < selectLevel.Length; i++)
        {
            // Each chapter toggle needs a child named "StarNumber", and Start also looks up "Lock"
            // and "Clear".
            starSumLabel[i] = selectLevel[i].transform.FindChild("StarNumber").GetComponent<UILabel>();
            ShowStarSum(starSumLabel[i], i, ref starSum[i]);
        }
    }
 
    // Use this for initialization  
    void Start()
    {
        // A chapter's manga plays automatically only when HelperManager.manga equals
        // levelUnlocked, for values 0 to 2.
        if (HelperManager.manga == 0 && ParameterManager.levelUnlocked == 0)
            NGUITools.AddChild(gameObject, manga[0]);
        else if (HelperManager.manga == 1 && ParameterManager.levelUnlocked == 1)
            NGUITools.AddChild(gameObject, manga[1]);
        else if (HelperManager.manga == 2 && ParameterManager.levelUnlocked == 2)
            NGUITools.AddChild(gameObject, manga[2]);
 
        for (int i = 0; i < selectLevel.Length; i++)
        {
            // Chapters above levelUnlocked get their toggle disabled and their star count and
            // clear badge hidden.
            if (i > ParameterManager.levelUnlocked)
            {
                selectLevel[i].enabled = false;
                selectLevel[i].transform.FindChild("StarNumber").gameObject.SetActive(false);
                selectLevel[i].transform.FindChild("Clear").gameObject.SetActive(false);
            }
            else
            {
                selectLevel[i].transform.FindChild("Lock").gameObject.SetActive(false);
                // The Clear badge stays visible only when the chapter has 36 or more stars.
                if (starSum[i] < 36)
                    selectLevel[i].transform.FindChild("Clear").gameObject.SetActive(false);
            }
        }
    }
 
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the innermost layer first: the upgrade UI clone, then the equipment
            // window, then back to main.
            if (GameObject.Find("UpgradeUI(Clone)"))
                Destroy(GameObject.Find("UpgradeUI(Clone)"));
            else if (selectWindow.activeSelf)
                selectWindow.SetActive(false);
            else SceneManager.GetInistance().ToMain();
        }
    }
 
    void SelectLevel1()
    {
        SelectLevel(0);
    }
    void SelectLevel2()
    {
        SelectLevel(1);
    }
    void SelectLevel3()
    {
        SelectLevel(2);
    }
    void SelectLevel(int levelID)
    {
        // Only the toggle being turned on updates the stage buttons.
        if (selectLevel[levelID].value)
        {
            ParameterManager.nowLevelId = levelID;
            //关卡按钮显示本章各关的星数，未解锁的关卡不能选
            SelectSceneButton[] stages = GetComponentsInChildren<SelectSceneButton>(true);
            for (int i = 0; i < stages.Length; i++)
            {
                stages[i].SetValue(i, GameInfoManager.GetInstance().GetScoreStarInfo(levelID, i));
                // A stage is enabled when its chapter is already passed or its index is at most
                // stageUnlocked. Example: with levelUnlocked 1 and stageUnlocked 3, chapter 0 has
                // all stages enabled and chapter 1 has stages 0 to 3.
                stages[i].GetComponent<UIButton>().enabled = levelID < ParameterManager.levelUnlocked || i <= ParameterManager.stageUnlocked;
            }
        }
    }
 
    /// <summary>
    /// 选择进入金币关卡
    /// </summary>
    void SelectGoldStage()
    {
        // Gold needs stageUnlocked of at least 6 while in chapter 0; any later chapter qualifies.
        // Example: levelUnlocked 0 with stageUnlocked 5 is refused.
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked < 6)
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("通过1-6解锁");
            return;
        }
        if (GoldStageController.TimeState() == false)
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("时间还没到，请稍等");
            return;
        }
        // The cooldown restarts when the gold stage is entered.
        GoldStageController.StartTime();//进入金币关卡后重新开始冷却
        // -2 marks the gold stage, which ReformManager.GameStart charges 0 stamina.
        ParameterManager.nowLevelId = -2;
        ParameterManager.nowStageId = -2;
        SceneManager.GetInistance().ToLoading();
    }
    void SelectEndlessStage()
    {
        if (ParameterManager.levelUnlocked == 0)
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("通过1-12解锁");
            return;
        }
        // -1 marks endless mode, which ReformManager.GameStart charges 10 stamina.
        ParameterManager.nowLevelId = -1;
        ParameterManager.nowStageId = -1;
        SceneManager.GetInistance().ToLoading();
    }
    void SelectQidai()
    {
        FloatingWindowManager.GetInistance().SpawnWarnning("暂未开放");
    }
    void ShowStarSum(UILabel label, int levelID, ref int sum)
    {
        // The sum is reset, then the stars of each stage 0 to StageCount - 1 are added. It is
        // passed by ref, so starSum[i] keeps the total for the Clear check in Start.
        sum = 0;
        for (int i = 0; i < ParameterManager.StageCount; i++)
        {
            sum += GameInfoManager.GetInstance().GetScoreStarInfo(levelID, i);
        }
        label.text = sum.ToString();
    }
    /// <summary>
    /// 设置要带的装备
    /// 显示消耗3体力
    /// 如果是第6关或第12关则显示消耗6体力
    /// </summary>
    public void OpenSelectWindow()
    {
        SelectItem.instance.Init();
        selectWindow.SetActive(true);
        // Matches the cost GameStart deducts: 6 for stages 5 and 11, otherwise 3.
        if (ParameterManager.nowStageId == 5 ||
            ParameterManager.nowStageId == 11)
            consumedLabel.text = "6";
        else
            consumedLabel.text = "3";     
    }
 
    void OpenManga()
    {
        // Follows the current nowLevelId. For any value other than 0 to 2, such as -1 or -2, no
        // manga opens.
        if (ParameterManager.nowLevelId == 0)
            NGUITools.AddChild(gameObject, manga[0]);
        else if (ParameterManager.nowLevelId == 1)
            NGUITools.AddChild(gameObject, manga[1]);
        else if (ParameterManager.nowLevelId == 2)
            NGUITools.AddChild(gameObject, manga[2]);
 
    }
 
}
