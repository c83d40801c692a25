using UnityEngine;

/// <summary>
/// 道具的实体
/// </summary>
public class ItemData
{
    /// <summary>
    /// 道具数量
    /// </summary>
    public int itemNum;
    /// <summary>
    /// 道具的ID
    /// </summary>
    public int itemID;
    /// <summary>
    /// 道具的CD
    /// </summary>
    public float cdTime;
    /// <summary>
    /// 道具的价格
    /// </summary>
    public int price;
    /// <summary>
    /// 道具名称(英文)
    /// </summary>
    public string itemName;
    /// <summary>
    /// 道具名称
    /// </summary>
    public string itemNameCN;
    /// <summary>
    /// 道具的说明
    /// </summary>
    public string explain;

    public ItemData(ItemJson json)
    {
        // The JSON IDs are 1-based and are stored 0-based. For example, JSON id 1 is stored as
        // itemID 0, the index used with SetItemNumInfo.
        itemID = json.itemID - 1;
        // The "Item_" prefix is added to the English name here, so the JSON holds the bare name.
        itemName = "Item_" + json.itemName;
        itemNameCN = json.itemNameCN;
        itemNum = 0;
        cdTime = json.cdTime;
        price = json.price;
        explain = json.itemExplain;
    }

    /// <summary>
    /// 判断道具是否可以被使用
    /// </summary>
    /// <returns></returns>
    public bool Number()
    {
        // This is true when at least one item is left.
        if ((itemNum - 1) >= 0)
            return true;
        return false;
    }
    /// <summary>
    /// 使用道具减少数量
    /// </summary>
    public void Use()
    {
        // Use does not check the count itself, so callers should call Number first. The new count
        // is also not stored through SetItemNumInfo here.
        --itemNum;
        CustomCount.instance.setType("使用" + itemNameCN);
        CountlyManager.Emit("使用" + itemNameCN, 1);
    }
    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public bool Buy(int num)
    {

        // The total is price * num, for example 50 * 3 = 150 gold. Nothing is added if SetGold
        // refuses the charge.
        if (ParameterManager.SetGold(-(price * num)))
        {
            Add(num);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 购买后增加道具
    /// </summary>
    /// <param name="num"></param>
    public void Add(int num)
    {
        itemNum += num;
        FloatingWindowManager.GetInistance().SpawnWarnningList("获得" + itemNameCN + num.ToString() + "个");
        // The count is stored only after a change, so ParameterManager always holds the latest
        // itemNum.
        ParameterManager.SetItemNumInfo(itemID, itemNum);
    }
    /// <summary>
    /// 手动设置道具数量
    /// </summary>
    /// <param name="num"></param>
    public void SetItemNum(int num)
    {
        itemNum = num;
        ParameterManager.SetItemNumInfo(itemID, itemNum);
    }
}
