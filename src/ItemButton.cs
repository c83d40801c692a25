/*
 * Each item toggle in the level-select window changes a count shared by all buttons, which allows
 * at most two items. It mirrors the choice into ParameterManager.itemToggles and saves it after
 * each accepted change.
 */
using UnityEngine;

/// <summary>
/// 选关窗口里的一个道具按钮：显示道具和数量，勾选后带入关卡，最多带2个
/// </summary>
public class ItemButton : MonoBehaviour
{
    public UIToggle toggle;//选择道具
    public UISprite itemSprite;//道具图标
    public UILabel numLabel;//道具数量

    /// <summary>
    /// Static, so the two-item cap counts ticks across every ItemButton, not per button.
    /// </summary>
    public static int itemNum;//已选择的道具数量

    private GameObject warningWindow;//超过2个时的提示窗口
    private ItemType type;
    private bool isSelect;

    /// <summary>
    /// 初始化道具按钮
    /// </summary>
    public void Init(GameObject warningWindow, ItemData data, ItemType type, UIScrollView view)
    {
        this.warningWindow = warningWindow;
        this.type = type;
        itemSprite.spriteName = data.itemName;
        numLabel.text = data.itemNum.ToString();
        EventDelegate.Add(toggle.onChange, SelectItem);
        //点击提示窗口关闭
        UIEventListener.Get(warningWindow).onClick = CloseWarning;
    }

    /// <summary>
    /// 勾选或取消道具，并保存选择
    /// </summary>
    void SelectItem()
    {
        // isSelect keeps the last accepted state. This guard ignores the onChange raised when the
        // code below sets toggle.value back to false, so a refused pick is never subtracted. For
        // example, with two items ticked, a third pick shows the warning, unticks itself, and
        // itemNum stays 2.
        if (toggle.value == isSelect)
            return;
        if (toggle.value)
        {
            if (itemNum >= 2)
            {
                warningWindow.SetActive(true);
                toggle.value = false;
                return;
            }
            itemNum++;
            //读档恢复的选择不重复添加
            ParameterManager.itemToggles.RemoveAll(t => t == type);
            ParameterManager.itemToggles.Add(type);
        }
        else
        {
            itemNum--;
            ParameterManager.itemToggles.RemoveAll(t => t == type);
        }
        isSelect = toggle.value;
        ParameterManager.SetItemSelectInfo();
    }

    void CloseWarning(GameObject go)
    {
        warningWindow.SetActive(false);
    }
}
