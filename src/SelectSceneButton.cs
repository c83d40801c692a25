/*
 * A stage button on the level map: SetValue stores the zero-based stage and shows it one-based
 * with num stars, and a click stores it as nowStageId.
 */
using UnityEngine;

public class SelectSceneButton : MonoBehaviour
{
    public UILabel levelNumLabel;

    public UISprite[] star;

    int levelNum;

    UIButton btn;

    void Start()
    {
        btn = GetComponent<UIButton>();

        EventDelegate.Add(btn.onClick, SetSence);
    }

    void SetSence()
    {
        ParameterManager.nowStageId = levelNum; //选关
        SelectLevelManager.instance.OpenSelectWindow();
    }

    public void SetValue(int level, int num)
    {
        levelNum = level;
        levelNumLabel.text = (levelNum + 1).ToString();
        for (int i = 0; i < star.Length; i++)
        {
            // num 2 lights stars 0 and 1.
            star[i].enabled = i < num;
        }
    }
}
