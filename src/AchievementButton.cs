/*
 * Shows one achievement row and pays out its reward. SetValue fills the name and text from a
 * ScoreSheet, shows a reward preview, and picks the row's look from the shared claim-state array;
 * the claim button's click then runs Get. _GetState is the caller's array, read and written at
 * _GetID. A value of 0 shows the progress bar, 1 shows the claim button, and 2 shows the claimed
 * marker. Get sets the entry to 2, opens a popup through AchievementManager, grants the reward by
 * Award kind, then saves and repositions the grid. SetValue must run before the first click,
 * because Get reads _Sheet, _GetState and grid.
 */
using UnityEngine;

public class AchievementButton : MonoBehaviour
{
    /// <summary>
    /// Holds the reward preview widgets. Reward turns on only the one matching the sheet's Award
    /// kind through the Open*Reward methods, so the others keep the active state set in the prefab.
    /// </summary>
    [System.Serializable]
    public struct MessageObject
    {
        public UITexture heroTexture;
        public UITexture houseTexture;
        public UITexture superComboTexture;

        public UISprite modeSprite;
        public UISprite itemSprite;

        public UILabel itemNum;
        public UILabel goldNum;
    }

    public MessageObject msg;

    public UISlider slider;
    public UILabel scoreName;
    public UILabel scoreText;
    public UILabel scoreProgress;
    public UISprite bg;
    public UIButton lingqu;
    public GameObject isGetObj;

    public UIGrid grid;

    /// <summary>
    /// This is the caller's array, not a copy, so the write in Get is seen by every holder of the
    /// same array.
    /// </summary>
    int[] _GetState;
    int _GetID;

    /// <summary>
    /// Scratch text shared by Reward and OpenReward; it holds whatever the last of them built.
    /// </summary>
    string str;
    ScoreSheet _Sheet;
    /// <summary>
    /// Background tint used for rows in state 1 or 2; state 0 resets the tint to white.
    /// </summary>
    Color green = new Color(0.8f,1f,0.9f);
	
    void Start()
    {
        EventDelegate.Add(lingqu.onClick, Get);
    }

    /// <summary>
    /// getID must be a valid index into getState. Reward is called only to show the preview
    /// widgets, and its returned text is dropped.
    /// </summary>
    public void SetValue(ScoreSheet sheet, int progress, int[] getState, int getID,UIGrid g)
    {
        _GetState = getState;
        _GetID = getID;
        _Sheet = sheet;
        scoreName.text = _Sheet.Name;
        scoreText.text = _Sheet.Text;
        Reward();
        grid = g;

        if (_GetState[_GetID] == 0)
        {
            lingqu.gameObject.SetActive(false);
            isGetObj.SetActive(false);
            // Uses float division: progress 30 with Condition 100 gives 0.3 and the label
            // "30/100". A Condition of 0 gives Infinity or NaN rather than an exception.
            slider.value = (float)progress / (float)_Sheet.Condition;
            scoreProgress.text = progress.ToString() + "/" + _Sheet.Condition.ToString();
            bg.color = Color.white;
        }
        else
        {
            // States 1 and 2 both hide the bar and tint green. A state other than 0, 1 or 2 leaves
            // the button and marker as the prefab set them.
            slider.gameObject.SetActive(false);
            bg.color = green;
            if (_GetState[_GetID] == 1)
            {
                isGetObj.SetActive(false);
            }
            else if (_GetState[_GetID] == 2)
            {
                lingqu.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Meant for state 1 only, since the claim button is hidden in the other states. The state is
    /// changed and the button hidden before the payout runs.
    /// </summary>
    void Get()
    {
        _GetState[_GetID] = 2;
        isGetObj.SetActive(true);
        lingqu.gameObject.SetActive(false);

        OpenReward();

        switch (_Sheet.Award)
        {
            case ScoreAward.Gold:
                // Content is passed on as the amount or index. Item rewards map to itemdatas
                // slots: LifeWater goes to 0, AttackWater to 1, CDWater to 2 and Wudi to 3.
                ParameterManager.SetGold(_Sheet.Content);
                break;
            case ScoreAward.AttackWater:
                ParameterManager.itemdatas[1].Add(_Sheet.Content);
                break;
            case ScoreAward.LifeWater:
                ParameterManager.itemdatas[0].Add(_Sheet.Content);
                break;
            case ScoreAward.CDWater:
                ParameterManager.itemdatas[2].Add(_Sheet.Content);
                break;
            case ScoreAward.Wudi:
                ParameterManager.itemdatas[3].Add(_Sheet.Content);
                break;
            case ScoreAward.Hero:
                ParameterManager.SetRoleUnlockInfo(_Sheet.Content);
                // Only the Hero reward also calls ScoreTeachManager.CloseCol after unlocking.
                ScoreTeachManager.instance.CloseCol();
                break;
            case ScoreAward.AttackMode2:
                // AttackMode2 passes 1 and AttackMode3 passes 2 as the first argument, both with 1
                // as the second.
                ParameterManager.SetModeInfo(1, 1, _Sheet.Content);
                break;
            case ScoreAward.AttackMode3:
                ParameterManager.SetModeInfo(2, 1, _Sheet.Content);
                break;
            case ScoreAward.House:
                ParameterManager.SetHouseInfo(_Sheet.Content);
                break;
            case ScoreAward.SuperCombo:
                ParameterManager.SetSuperComboInfo(_Sheet.Content);
                break;
        }

        // Saving runs after the reward is granted; JsonWriter runs last.
        AchievementSystem.SaveGetValue();

        // Prefixes "2" to the object name, so "Row5" becomes "2Row5". If the grid sorts its
        // children by name, the Reposition below moves the row to its new place.
        transform.name = 2 + transform.name;

        grid.Reposition();

        JsonManager.JsonWriter();
    }

    /// <summary>
    /// Builds a full description that includes the amount or name, and shows the matching preview.
    /// Hero and mode rewards index heroMessage by Content, House indexes houseAttribute, and
    /// SuperCombo reads scData at Content + 1, so Content 0 reads scData[1].
    /// </summary>
    string Reward()
    {
        switch (_Sheet.Award)
        {
            case ScoreAward.Gold:
                str = "获得金币" + _Sheet.Content + "枚";
                OpenGoldReward(_Sheet.Content);
                break;
            case ScoreAward.AttackWater:
                str = "获得力量药水" + _Sheet.Content + "瓶";
                OpenItemReward("Item_Power", _Sheet.Content);
                break;
            case ScoreAward.LifeWater:
                str = "获得生命药水" + _Sheet.Content + "瓶";
                OpenItemReward("Item_Health", _Sheet.Content);
                break;
            case ScoreAward.CDWater:
                str = "获得CD加速药水" + _Sheet.Content + "瓶";
                OpenItemReward("Item_CDSpeed", _Sheet.Content);
                break;
            case ScoreAward.Wudi:
                str = "获得无敌药水" + _Sheet.Content + "瓶";
                OpenItemReward("Item_Invincible", _Sheet.Content);
                break;
            case ScoreAward.Hero:
                str = "解除英雄" + ParameterManager.heroMessage[_Sheet.Content].heroNameCN + "购买权限";
                OpenHeroReward(ParameterManager.heroMessage[_Sheet.Content].heroName + "Head");
                break;
            case ScoreAward.AttackMode2:
                str = "解锁" + ParameterManager.heroMessage[_Sheet.Content].heroNameCN + "第二攻击模式";
                OpenModeReward(ParameterManager.heroMessage[_Sheet.Content].heroName + "mode2");
                break;
            case ScoreAward.AttackMode3:
                str = "解锁" + ParameterManager.heroMessage[_Sheet.Content].heroNameCN + "第三攻击模式";
                OpenModeReward(ParameterManager.heroMessage[_Sheet.Content].heroName + "mode3");
                break;
            case ScoreAward.House:
                str = "解锁" + ParameterManager.houseAttribute[_Sheet.Content].houseNameCN;
                OpenHouseReward(ParameterManager.houseAttribute[_Sheet.Content].houseName);
                break;
            case ScoreAward.SuperCombo:
                str = "解锁必杀" + ParameterManager.scData[_Sheet.Content + 1].scName_CN;
                OpenSuperComboReward(ParameterManager.scData[_Sheet.Content + 1].scName);
                break;
        }
        return str;
    }

    /// <summary>
    /// Builds shorter popup text without the amount and passes Content or a texture name separately
    /// to AchievementManager. It uses the same indexing as Reward, including the +1 for scData.
    /// </summary>
    void OpenReward()
    {
        switch (_Sheet.Award)
        {
            case ScoreAward.Gold:
                str = "获得金币";
                AchievementManager.instance.OpenReward(str, _Sheet.Content);
                break;
            case ScoreAward.AttackWater:
                str = "获得力量药水";
                AchievementManager.instance.OpenReward(str, "Item_Power", _Sheet.Content);
                break;
            case ScoreAward.LifeWater:
                str = "获得生命药水";
                AchievementManager.instance.OpenReward(str, "Item_Health", _Sheet.Content);
                break;
            case ScoreAward.CDWater:
                str = "获得CD加速药水";
                AchievementManager.instance.OpenReward(str, "Item_CDSpeed", _Sheet.Content);
                break;
            case ScoreAward.Wudi:
                str = "获得无敌药水";
                AchievementManager.instance.OpenReward(str, "Item_Invincible", _Sheet.Content);
                break;
            case ScoreAward.Hero:
                str = "解除英雄购买权限";
                AchievementManager.instance.OpenHeroReward(str, ParameterManager.heroMessage[_Sheet.Content].heroName + "Head");
                break;
            case ScoreAward.AttackMode2:
                str = "解锁第二攻击模式";
                AchievementManager.instance.OpenModeReward(str, ParameterManager.heroMessage[_Sheet.Content].heroName + "mode2");
                break;
            case ScoreAward.AttackMode3:
                str = "解锁第三攻击模式";
                AchievementManager.instance.OpenModeReward(str, ParameterManager.heroMessage[_Sheet.Content].heroName + "mode3");
                break;
            case ScoreAward.House:
                str = "解锁购买权限";
                AchievementManager.instance.OpenHouseReward(str, ParameterManager.houseAttribute[_Sheet.Content].houseName);
                break;
            case ScoreAward.SuperCombo:
                str = "解锁必杀";
                AchievementManager.instance.OpenSuperComboReward(str, ParameterManager.scData[_Sheet.Content + 1].scName);
                break;
        }
    }

    public void OpenHeroReward(string textureName)
    {
        // Resources.Load returns null for a missing path, so an unmatched name leaves the texture
        // empty while still showing the widget.
        msg.heroTexture.mainTexture = Resources.Load("Textures/HeroImage/" + textureName) as Texture2D;
        msg.heroTexture.gameObject.SetActive(true);
    }

    public void OpenHouseReward(string textureName)
    {
        msg.houseTexture.mainTexture = Resources.Load("Textures/HouseImage/" + textureName) as Texture2D;
        msg.houseTexture.gameObject.SetActive(true);
    }

    public void OpenSuperComboReward(string textureName)
    {
        // Texture names carry an "SC_" prefix, the same scheme SuperComboSelectButton uses.
        msg.superComboTexture.mainTexture = Resources.Load("Textures/SuperCombo/SC_" + textureName) as Texture2D;
        msg.superComboTexture.gameObject.SetActive(true);
    }

    public void OpenItemReward(string textureName,int number)
    {
        // Unlike the texture previews, item and gold previews also show the count.
        msg.itemNum.text = number.ToString();
        msg.itemSprite.spriteName = textureName;
        msg.itemSprite.gameObject.SetActive(true);
    }

    public void OpenModeReward(string textureName)
    {
        msg.modeSprite.spriteName = textureName;
        msg.modeSprite.gameObject.SetActive(true);
    }

    public void OpenGoldReward(int number)
    {
        msg.goldNum.text = number.ToString();
        msg.goldNum.gameObject.SetActive(true);
    }
}
