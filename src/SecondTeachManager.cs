/*
 * Runs the last tutorial step on the formation screen, only during the first unlock and the
 * SecondBattle state. OnAwake pages teach1, then shows cols[0] and cols[1]. CloseCol hides cols[0]
 * when the player acts on it. HelperEnd hides cols[1], pages teach2 and sets the End state, which
 * closes the tutorial chain.
 */
using UnityEngine;

public class SecondTeachManager : TeachManager {

    public static SecondTeachManager instance;


    private TextImage[] teach1 = new TextImage[]
    {
        new TextImage("在这里就可以安排我们的站位了，首先，把我放在1楼的位置吧！",1)
    };

    private TextImage[] teach2 = new TextImage[]
    {
        new TextImage("屋子上最多可以放3个屋女哦，利兹不知道跑哪去了，等找到她的时候记得把她也放上来哦。",1),
        new TextImage("另外以后获得新的房屋和必杀装置也是在这里更换的哦。",1),
        new TextImage("好了，现在没什么能教你的了，准备出发开始战斗吧！",1)
    };

    public override void OnAwake()
    {
        instance = this;
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1
            && HelperManager.state == HelperManager.HelpState.SecondBattle)
        {
            // ReastWriter runs both here and in StartSecondTeach's first branch.
            ReastWriter();
            StartSecondTeach();
        }
    }

    private void StartSecondTeach()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            ReastWriter();
            continueBtn.gameObject.SetActive(true);
            TextWriter(teach1[textID]);
            EventDelegate.Set(continueBtn.onClick, StartSecondTeach);
        }
        else if (textID < teach1.Length)
        {
            TextWriter(teach1[textID]);
        }
        else
        {
            CloseWriter();
            cols[0].SetActive(true);
            cols[1].SetActive(true);
        }
    }

    /// <summary>
    /// Hides only cols[0]; cols[1] stays until HelperEnd.
    /// </summary>
    public void CloseCol()
    {
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1
            && HelperManager.state == HelperManager.HelpState.SecondBattle)
        {
            cols[0].SetActive(false);
        }
    }

    public void HelperEnd()
    {
        if (ParameterManager.levelUnlocked == 0 && ParameterManager.stageUnlocked == 1
            && HelperManager.state == HelperManager.HelpState.SecondBattle)
        {
            if (!continueBtn.gameObject.activeSelf)
            {
                ReastWriter();
                continueBtn.gameObject.SetActive(true);
                // cols[1] is hidden when the final dialogue opens, and the last page sets End so
                // these checks fail from then on.
                cols[1].SetActive(false);
                TextWriter(teach2[textID]);
                EventDelegate.Set(continueBtn.onClick, HelperEnd);
            }
            else if (textID < teach2.Length)
            {
                TextWriter(teach2[textID]);
            }
            else
            {
                CloseWriter();
                HelperManager.GetInistance().SetStage(HelperManager.HelpState.End);
            }
        }
    }
}
