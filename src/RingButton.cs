/*
 * Buy only passes the product id from ParameterManager.iap to Unipay and records this button in
 * Unipay.ring. Rings are granted later in GetRing, which saves the file and reports the revenue
 * and a 充值 event to Countly. A missing Android pay channel ends in PayFailed's warning without
 * calling Unipay.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商店里购买魔法戒指的按钮，通过安卓计费(Unipay)支付，
/// 结果由Unipay回调：成功GetRing，失败PayFailed
/// </summary>
public class RingButton : MonoBehaviour {

    public int id;//商品在ParameterManager.iap中的编号(3~7为魔法戒指)

    private UIButton button;

    void Awake()
    {
        button = GetComponent<UIButton>();
        EventDelegate.Add(button.onClick, Buy);
    }

    /// <summary>
    /// 点击购买：只发起支付，不发放任何东西
    /// </summary>
    void Buy()
    {
        if (string.IsNullOrEmpty(ParameterManager.android_pay))
        {
            //不是安卓计费平台，没有Unipay可用
            PayFailed();
            return;
        }
        Unipay.ring = this;//支付结果回调给这个按钮
        Unipay.getInstance().callToPay(ParameterManager.android_pay, ParameterManager.iap[id]);
    }

    /// <summary>
    /// 支付成功：按商品发放魔法戒指并保存
    /// </summary>
    public void GetRing()
    {
        string product = ParameterManager.iap[id];
        BuyInfo info = ParameterManager.ItemList[product];
        ParameterManager.SetRing(info.Ring);
        // Written right after SetRing so the new ring count goes into the save file.
        JsonManager.JsonWriter();

        CountlyManager.SendRevenue(info.RMB);
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("道具", "类型" + product);
        CountlyManager.Emit("充值", 1, info.RMB, map);
    }

    /// <summary>
    /// 支付失败
    /// </summary>
    public void PayFailed()
    {
        FloatingWindowManager.GetInistance().SpawnWarnning("支付失败");
    }
}
