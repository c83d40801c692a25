/*
 * Fills each store item's Name, Price and Info labels from the billing item table, and makes only
 * the first three items buy a pack. The second item is hidden when ParameterManager.isGuardStone
 * is positive. A pack purchase hands its details and this component to OpenXliveTest, then starts
 * the purchase there.
 */
using UnityEngine;

/// <summary>
/// 商店界面(Prefabs/UI/StoreUI)，由SceneManager.ToStore打开在当前场景之上。
/// 按计费平台的商品表(ParameterManager.iap，ParameterManager.ItemList)显示商品：
/// 0~2为礼包，通过WP8计费(OpenXliveTest)购买，支付成功后由OpenXliveTest.GetItemId发放并调用UpLoad；
/// 3~7为魔法戒指，由商品上的RingButton通过安卓计费(Unipay)购买。
/// </summary>
public class StoreManager : MonoBehaviour {

    public UIButton closeBtn;//关闭按钮
    public GameObject[] items;//商品，下标与ParameterManager.iap相同，子物体Name、Price、Info显示商品信息

    //礼包类型(OpenXliveTest.GetItemId)：0只有金币，1金币和道具，2金币、道具和守护精灵(限购，买后礼包消失)
    private int[] packType = new int[] { 1, 2, 1 };

    void Awake()
    {
        EventDelegate.Add(closeBtn.onClick, Close);
        for (int i = 0; i < items.Length; i++)
        {
            // Each item is found through its product key in iap, so iap needs at least
            // items.Length entries, and ItemList needs an entry for each of those keys.
            BuyInfo info = ParameterManager.ItemList[ParameterManager.iap[i]];
            items[i].transform.Find("Name").GetComponent<UILabel>().text = info.Name;
            items[i].transform.Find("Price").GetComponent<UILabel>().text = "￥" + info.RMB;
            items[i].transform.Find("Info").GetComponent<UILabel>().text = info.info;
        }
        for (int i = 0; i < packType.Length; i++)
        {
            // The index is copied each pass because the lambda captures a variable, and the for
            // loop's i is one shared variable. Without the copy, every button would call
            // BuyPack(3) after the loop ends.
            int id = i;
            EventDelegate.Add(items[i].GetComponent<UIButton>().onClick, () => BuyPack(id));
        }
        //守护精灵礼包限购，已经拥有守护精灵时不再出售
        if (ParameterManager.isGuardStone > 0)
        {
            items[1].SetActive(false);
        }
    }

    /// <summary>
    /// 购买礼包：记下商品再交给WP8计费，是否发放由支付结果决定
    /// </summary>
    void BuyPack(int id)
    {
        string product = ParameterManager.iap[id];
        BuyInfo info = ParameterManager.ItemList[product];
        // The price is passed as an int after multiplying by 100, and the cast drops any fraction:
        // an RMB of 6 gives 600.
        OpenXliveTest.SetItemType(product, items[id], info.Gold, (int)(info.RMB * 100), packType[id], this);
        OpenXliveTest.instance.Btn2OnClickBuyItem(product);
    }

    /// <summary>
    /// 购买成功后把存档上传到服务器(游客不上传)，不弹提示
    /// </summary>
    public void UpLoad()
    {
        // The coroutine runs on this object, so it stops if the store is destroyed before the
        // upload finishes.
        StartCoroutine(RegistLogin.GetInstance().UpLoad(false));
    }

    void Close()
    {
        Destroy(gameObject);
    }
}
