/*
 * Runs the achievement-screen tutorial. In the Score state, OnAwake pages teach1, then locks the
 * scroll view and shows cols[0]. CloseCol hides cols[0] and moves the state to BuyHero. TeackEnd
 * then pages teach2 and returns to the select scene, where HeroTeachManager continues from
 * BuyHero.
 */
using UnityEngine;

public class ScoreTeachManager : TeachManager
{
    public UIScrollView scroll;
    public static ScoreTeachManager instance;

    //起始教学
    private TextImage[] teach1 = new TextImage[]
    {
        new TextImage("要获得新的屋女首先要完成特定的成就。",0)
    };

    //屋女解锁后教学
    private TextImage[] teach2 = new TextImage[]
    {
        new TextImage("恭喜，这样就解锁了我的购买权限了，顺便说一句，我可是不便宜的哦。",1),
        new TextImage("点击屏幕回到之前的界面吧",1),
    };

    public override void OnAwake()
    {
        instance = this;
        //点了成就按钮之后，进入成就界面显示教学
        if (HelperManager.state == HelperManager.HelpState.Score)
        {
            // The writer is reset here, so StartTeach's first branch does not reset it like the
            // other steps do.
            ReastWriter();
            StartTeach();
        }        
    }

    private void StartTeach()
    {
        //待点击触发
        if (!continueBtn.gameObject.activeSelf)
        {
            TextWriter(teach1[textID]);
            continueBtn.gameObject.SetActive(true);
            EventDelegate.Set(continueBtn.onClick, StartTeach);
        }
        else if (textID < teach1.Length)
        {
            TextWriter(teach1[textID]);
        }
        else
        {
            CloseWriter();
            // The list cannot scroll while cols[0] is shown.
            scroll.enabled = false;
            cols[0].SetActive(true);
        }
    }

    public void CloseCol()
    {
        if (HelperManager.state == HelperManager.HelpState.Score)
        {
            cols[0].SetActive(false);
            HelperManager.GetInistance().SetStage(HelperManager.HelpState.BuyHero);
        }
    }

    //教学结束
    public void TeackEnd()
    {
        // Acts only after CloseCol has set BuyHero, so it does nothing earlier in the tutorial.
        if(HelperManager.state == HelperManager.HelpState.BuyHero)
        {
            if (!continueBtn.gameObject.activeSelf)
            {
                continueBtn.gameObject.SetActive(true);

                ReastWriter();
                TextWriter(teach2[textID]);
                EventDelegate.Set(continueBtn.onClick, TeackEnd);
            }
            else if (textID < teach2.Length)
            {
                TextWriter(teach2[textID]);
            }
            else
            {
                CloseWriter();
                SceneManager.GetInistance().ToSelectScene();
            }
        }
    }
}
