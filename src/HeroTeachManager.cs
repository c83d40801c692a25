/*
 * Runs the menu-scene tutorial steps, only while levelUnlocked is 0, stageUnlocked is 1 and
 * HelperManager is in a matching state. OnAwake picks the step from that state: FirstBattle sends
 * the player to achievements and sets Score, BuyHero starts the hire sequence, and UpgradeHero
 * resumes at the upgrade screen. OpenHeroWindow, SelectHero and BuyHero each hide the previous
 * highlight in cols, page their own dialogue with the same continueBtn pattern, and show the next
 * one, from cols[0] to cols[3]. UpgradeHero closes cols[3] and sets SecondBattle, which
 * SecondTeachManager checks for.
 */
using UnityEngine;

public class HeroTeachManager : TeachManager
{
    public static HeroTeachManager instance;

    private TextImage[] teach1 = new TextImage[]
    {
        new TextImage("快要顶不住了啊，差不多也该把悠悠叫出来帮忙了。",0),
        new TextImage("那么我就简单给你介绍下获得新的同伴的方法吧。",0)
    };

    private TextImage[] teach2 = new TextImage[]
    {
        new TextImage("作为主角，本大人可是“无价”的哦。",1),
        new TextImage("首先，点击右下角的“升级”按钮，进入升级界面。",1)
    };

    private TextImage[] teach3 = new TextImage[]
    {
        new TextImage("这个是已经有了的贝尔莉亚，快点击向右箭头看看可爱的我吧！",1)
    };

    private TextImage[] teach4 = new TextImage[]
    {
        new TextImage("要雇佣屋女可是要花不少钱的哦。这次我是雇主所以就不收费了，平常可不是这个价哦。",1)
    };

    private TextImage[] teach5 = new TextImage[]
    {
        new TextImage("锵锵锵，悠悠闪亮登场，有新成员加入不来开个迎新会吗？",1),
        new TextImage("先来升个级庆祝一下吧！没钱？这次就算我请客了，这2000先拿去用吧。",1)
    };

    public override void OnAwake()
    {
        instance = this;
        // Outside the first unlock state, none of the tutorial steps start here.
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1)
        {
            if (HelperManager.state == HelperManager.HelpState.FirstBattle)
            {
                StartScoreTeach();
            }
            else if (HelperManager.state == HelperManager.HelpState.BuyHero)
            {
                StartBuyHero();
            }
            else if (HelperManager.state == HelperManager.HelpState.UpgradeHero)
            {
                // Resuming in UpgradeHero opens the upgrade screen, moves to the next hero, and
                // replays BuyHero's dialogue.
                SceneManager.GetInistance().ToUpgrade();
                UpgradeManager.instance.NextHero();
                BuyHero();
            }
        }    
    }

    private void StartScoreTeach()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            continueBtn.gameObject.SetActive(true);
            ReastWriter();
            TextWriter(teach1[textID]);
            EventDelegate.Set(continueBtn.onClick, StartScoreTeach);
        }
        else if (textID < teach1.Length)
        {
            TextWriter(teach1[textID]);
        }
        else
        {
            CloseWriter();
            // Leaves for the achievement screen and sets Score, the state ScoreTeachManager checks
            // for.
            SceneManager.GetInistance().ToAchievement();
            HelperManager.GetInistance().SetStage(HelperManager.HelpState.Score);
        }
    }

    private void StartBuyHero()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            continueBtn.gameObject.SetActive(true);
            ReastWriter();
            TextWriter(teach2[textID]);
            EventDelegate.Set(continueBtn.onClick, StartBuyHero);
        }
        else if (textID < teach2.Length)
        {
            TextWriter(teach2[textID]);
        }
        else
        {
            CloseWriter();
            cols[0].SetActive(true);
        }
    }

    //开启屋女窗口
    public void OpenHeroWindow()
    {
        // The public steps repeat the unlock and state checks, so calls from the UI outside this
        // sequence do nothing.
        if(ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1 && HelperManager.state == HelperManager.HelpState.BuyHero)
        {
            if (!continueBtn.gameObject.activeSelf)
            {
                cols[0].SetActive(false);
                continueBtn.gameObject.SetActive(true);
                ReastWriter();
                TextWriter(teach3[textID]);
                EventDelegate.Set(continueBtn.onClick, OpenHeroWindow);
            }
            else if (textID < teach3.Length)
            {
                TextWriter(teach3[textID]);
            }
            else
            {
                CloseWriter();
                cols[1].SetActive(true);
            }
        }
    }

    //选择屋女
    public void SelectHero()
    {
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1 && HelperManager.state == HelperManager.HelpState.BuyHero)
        {
            if (!continueBtn.gameObject.activeSelf)
            {
                cols[1].SetActive(false);
                continueBtn.gameObject.SetActive(true);

                ReastWriter();
                TextWriter(teach4[textID]);
                EventDelegate.Set(continueBtn.onClick, SelectHero);
            }
            else if (textID < teach4.Length)
            {
                TextWriter(teach4[textID]);
            }
            else
            {
                CloseWriter();
                cols[2].SetActive(true);
            }
        }
    }

    //升级屋女
    public void BuyHero()
    {
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1 )
        {
            if (HelperManager.state == HelperManager.HelpState.BuyHero || HelperManager.state == HelperManager.HelpState.UpgradeHero)
            {
                if (!continueBtn.gameObject.activeSelf)
                {
                    // Setting UpgradeHero on the first call keeps BuyHero accepting later clicks
                    // and lets OnAwake resume here.
                    HelperManager.GetInistance().SetStage(HelperManager.HelpState.UpgradeHero);
                    cols[2].SetActive(false);
                    continueBtn.gameObject.SetActive(true);

                    ReastWriter();
                    TextWriter(teach5[textID]);
                    EventDelegate.Set(continueBtn.onClick, BuyHero);
                }
                else if (textID < teach5.Length)
                {
                    TextWriter(teach5[textID]);
                }
                else
                {
                    CloseWriter();
                    // The 2000 passed to SetGold matches the amount named in teach5's second page;
                    // cols[3] then points to the upgrade.
                    ParameterManager.SetGold(2000);
                    cols[3].SetActive(true);
                }
            }
                
        }   
    }

    /// <summary>
    /// Has no dialogue: closes cols[3] and moves the state to SecondBattle.
    /// </summary>
    public void UpgradeHero()
    {
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1 && HelperManager.state == HelperManager.HelpState.UpgradeHero)
        {
            cols[3].SetActive(false);
            HelperManager.GetInistance().SetStage(HelperManager.HelpState.SecondBattle);
        }  
    }
}
