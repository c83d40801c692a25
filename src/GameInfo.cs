/*
 * Configures global game settings at startup from values chosen on this component. Awake maps
 * networkselection to ParameterManager.url and the countly host and key, then maps iap to a
 * product id array in ParameterManager.iap and, for the three Android options, to
 * ParameterManager.android_pay. The matching ItemInit_ method then rebuilds
 * ParameterManager.ItemList from that array, keyed by product id, so the ids must already be in
 * ParameterManager.iap before it runs. Last, Awake stores the version string, the language and the
 * platform in ParameterManager for other code to read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameInfo : MonoBehaviour
{
    /// <summary>
    /// 网络选择
    /// </summary>
    /// inner内网
    /// outer外网
    /// outer_android_yidong安卓移动计费网络
    /// outer_android_liantong安卓联通计费网络
    /// outer_android_dianxin安卓电信计费网络
    public enum Networkselection
    {
        /// <summary>
        /// Each member has its own case in Awake's first switch, and that switch has no default, so
        /// a new member needs a case there or url and the countly settings are left untouched.
        /// </summary>
        inner,
        outer,
        outer_android_yidongMM,
        outer_android_liantong,
        outer_android_dianxin,
        outer_WP8_ENG
    }
    /// <summary>
    /// 计费平台选择
    /// </summary>
    public enum IAP
    {
        /// <summary>
        /// Chosen independently of networkselection, and nothing here checks that the two agree, so
        /// any pairing of the two fields is accepted.
        /// </summary>
        WP8,
        WP8_ENG,
        IPhone,
        AndroidYidongMM,
        AndroidDianxin,
        AndroidLiantong
    }
    /// <summary>
    /// 语言选择
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// Awake copies the selected value into ParameterManager.language, and this class makes no
        /// other use of it.
        /// </summary>
        中文,
        English,
    }
    //背景音乐编号(SoundManager.ChangeBgmClip)，1为战斗音乐
    public static class BGM { public const int Main = 0; }

    /// <summary>
    /// Read only once, in Awake, so changing it afterwards does not alter the values that were
    /// already written.
    /// </summary>
    public Networkselection networkselection;
    public IAP iap;
    /// <summary>
    /// Must be assigned, because every networkselection case writes its appHost and appKey; if it
    /// is left empty, Awake throws a NullReferenceException in the first switch.
    /// </summary>
    public CountlyManager countly;
    public Language language;
    /// <summary>
    /// This is only the last part of ParameterManager.version; Awake builds the rest as
    /// 2.month.day.version from the current month and day, without zero padding.
    /// </summary>
    public string version = "1";

    /// <summary>
    /// The two switches run in this order so that ParameterManager.iap is filled before any
    /// ItemInit_ method reads it. Every Networkselection and IAP member has a case, so url, the
    /// countly settings, iap and ItemList are all set on each start.
    /// </summary>
    void Awake()
    {
        //网络选择
        switch (networkselection)
        {
            case Networkselection.inner:
                ParameterManager.url = "http://203.0.113.1:9001/";
                countly.appHost = "http://203.0.113.1:81";
                countly.appKey = "YOUR_COUNTLY_APP_KEY_INNER";
                break;
            // outer and outer_WP8_ENG write the same countly host and key; they differ only in
            // ParameterManager.url.
            case Networkselection.outer:
                ParameterManager.url = "http://203.0.113.2:9001/";
                countly.appHost = "http://203.0.113.2:81";
                countly.appKey = "YOUR_COUNTLY_APP_KEY_WP8";
                break;
            case Networkselection.outer_WP8_ENG:
                ParameterManager.url = "http://203.0.113.2:9002/";
                countly.appHost = "http://203.0.113.2:81";
                countly.appKey = "YOUR_COUNTLY_APP_KEY_WP8";
                break;
            // The three Android network options write the same url and countly host; only the app
            // key differs between them.
            case Networkselection.outer_android_yidongMM:
                ParameterManager.url = "http://203.0.113.3:9002/";
                countly.appHost = "http://203.0.113.2:81";
                countly.appKey = "YOUR_COUNTLY_APP_KEY_YIDONGMM";
                break;
            case Networkselection.outer_android_liantong:
                ParameterManager.url = "http://203.0.113.3:9002/";
                countly.appHost = "http://203.0.113.2:81";
                countly.appKey = "YOUR_COUNTLY_APP_KEY_LIANTONG";
                break;
            case Networkselection.outer_android_dianxin:
                ParameterManager.url = "http://203.0.113.3:9002/";
                countly.appHost = "http://203.0.113.2:81";
                countly.appKey = "YOUR_COUNTLY_APP_KEY_DIANXIN";
                break;
        }
        //计费点选择
        switch (iap)
        {
            // WP8, WP8_ENG and IPhone leave ParameterManager.android_pay as it was; only the three
            // Android options set it.
            case IAP.WP8:
                ParameterManager.iap = new string[] { "LB01", "LB02", "LB03", "JB01", "JB02", "JB03", "JB04", "JB05" };
                ItemInit_default();
                break;
            case IAP.WP8_ENG:
                ParameterManager.iap = new string[] { "LB01", "LB02", "LB03", "ZH01", "ZH02", "ZH03", "ZH04", "ZH05" };
                ItemInit_WP8_ENG();
                break;
            // ItemInit_IOS matches these ids by position, so the order of this array decides which
            // entry each id receives.
            case IAP.IPhone:
                ParameterManager.iap = new string[] { "obsabex.magicwarr.ngg1", "obsabex.magicwarr.nlg1", "com.evralor.permit", "ringn1", "ringn2", "ringn3", "ringn4", "ringn5" };
                ItemInit_IOS();
                break;
            // Sets ParameterManager.android_pay alongside the ids; ItemInit_yidong matches the ids
            // by value, so their order here does not matter.
            case IAP.AndroidYidongMM:
                ParameterManager.android_pay = "mobileMMPay";
                ParameterManager.iap = new string[] { "30000930023101", "30000930023102", "30000930023103", "30000930023104", "30000930023105", "30000930023106", "30000930023107", "30000930023108" };
                ItemInit_yidong();
                break;
            case IAP.AndroidLiantong:
                ParameterManager.android_pay = "mobileUnicomPay";
                ParameterManager.iap = new string[] { "001", "002", "003", "004", "005", "006", "007", "008" };
                ItemInit_liantong();
                break;
            // The ids are listed as TOOL1, TOOL7, TOOL8, then TOOL2 to TOOL6, but ItemInit_dianxin
            // matches each by value, so TOOL7 and TOOL8 still receive the second and third entries
            // whatever their place in the array.
            case IAP.AndroidDianxin:
                ParameterManager.android_pay = "mobiledianxinPay";
                ParameterManager.iap = new string[] { "TOOL1", "TOOL7", "TOOL8", "TOOL2", "TOOL3", "TOOL4", "TOOL5", "TOOL6" };
                ItemInit_dianxin();
                break;

        }
        //版本选择
        ParameterManager.version = "2." + System.DateTime.Now.Month + "." + System.DateTime.Now.Day + "." + version;

        // Copied last; platform receives the IAP choice itself, not the network choice.
        ParameterManager.language = language;
        ParameterManager.platform = iap;

    }


    /// <summary>
    /// Used for WP8. Fills ItemList by position, so indices 0 to 7 each get a fixed entry keyed by
    /// the id at that index. Ids past index 7 are skipped, a shorter array leaves the later entries
    /// out, and a repeated id makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private void ItemInit_default()
    {
        // A new dictionary is made on each call, so entries from an earlier call are dropped
        // rather than merged.
        ParameterManager.ItemList = new Dictionary<string, BuyInfo>();
        for (int i = 0; i < ParameterManager.iap.Length; i++)
        {
            if (i == 0)
            {

                // The arguments in this table match those of ItemInit_dianxin, ItemInit_liantong
                // and ItemInit_yidong entry for entry, but each method holds its own copy, so an
                // edit here does not reach the others.
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("新手效率礼包", 6f, 50, 10000, 2, "金币妖精（效果：关卡内金币收益翻倍）", "xiangou", "PetImage/GoldPetImage"));
            }
            else if (i == 1)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("豪华闯关礼包", 18f, 200, 50000, 5, "护盾精灵（效果：关卡内拥有与房屋等血量护盾）", "xiangou", "PetImage/GuardPetImage"));
            }
            else if (i == 2)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("屋女执照", 2f, 0, 0, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "UI/Zhizhao"));
            }
            else if (i == 3)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("几个魔法戒指", 2f, 4, 0, 0, string.Empty, "0", "UI/Ring1"));
            }
            else if (i == 4)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("少量魔法戒指", 5f, 12, 0, 0, string.Empty, "20", "UI/Ring2"));
            }
            else if (i == 5)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("小袋魔法戒指", 10f, 30, 0, 0, string.Empty, "40", "UI/Ring3"));
            }
            else if (i == 6)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("大袋魔法戒指", 15f, 50, 0, 0, string.Empty, "50", "UI/Ring4"));
            }
            else if (i == 7)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("大堆魔法戒指", 20f, 80, 0, 0, string.Empty, "100", "UI/Ring5"));
            }
        }
    }

    /// <summary>
    /// Used for IPhone. It uses the same positional scheme, names and resource paths as
    /// ItemInit_default, but different numbers from index 2 on; for example, index 3 passes 6f and
    /// 12 where the default table passes 2f and 4.
    /// </summary>
    private void ItemInit_IOS()
    {
        ParameterManager.ItemList = new Dictionary<string, BuyInfo>();

        for (int i = 0; i < ParameterManager.iap.Length; i++)
        {
            if (i == 0)
            {

                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("新手效率礼包", 6f, 50, 10000, 2, "金币妖精（效果：关卡内金币收益翻倍）", "xiangou", "PetImage/GoldPetImage"));
            }
            else if (i == 1)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("豪华闯关礼包", 18f, 200, 50000, 5, "护盾精灵（效果：关卡内拥有与房屋等血量护盾）", "xiangou", "PetImage/GuardPetImage"));
            }
            else if (i == 2)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("屋女执照", 3f, 5, 0, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "UI/Zhizhao"));
            }
            else if (i == 3)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("几个魔法戒指", 6f, 12, 0, 0, string.Empty, "0", "UI/Ring1"));
            }
            else if (i == 4)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("少量魔法戒指", 25f, 60, 0, 0, string.Empty, "20", "UI/Ring2"));
            }
            else if (i == 5)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("小袋魔法戒指", 50f, 140, 0, 0, string.Empty, "40", "UI/Ring3"));
            }
            else if (i == 6)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("大袋魔法戒指", 108f, 320, 0, 0, string.Empty, "50", "UI/Ring4"));
            }
            else if (i == 7)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("大堆魔法戒指", 198f, 800, 0, 0, string.Empty, "100", "UI/Ring5"));
            }
        }
    }

    /// <summary>
    /// Used for WP8_ENG. Positional like ItemInit_default, but with English first arguments and
    /// fractional second arguments such as .99f. From index 3 on, the counts follow ItemInit_IOS
    /// (12, 60, 140, 320, 800), while index 2 passes 0 as the default table does.
    /// </summary>
    private void ItemInit_WP8_ENG()
    {
        ParameterManager.ItemList = new Dictionary<string, BuyInfo>();

        for (int i = 0; i < ParameterManager.iap.Length; i++)
        {
            if (i == 0)
            {

                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Newbies Gift Pack", .99f, 50, 10000, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "PetImage/GoldPetImage"));
            }
            else if (i == 1)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Luxury Adventure Gift Pack", 2.99f, 200, 50000, 5, "并获得在关卡内拥有与房屋等血量护盾的护盾精灵", "xiangou", "PetImage/GuardPetImage"));
            }
            else if (i == 2)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("House Witch License", .99f, 0, 0, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "UI/Zhizhao"));
            }
            else if (i == 3)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Dozen Magic Rings", .99f, 12, 0, 0, string.Empty, "0", "UI/Ring1"));
            }
            else if (i == 4)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Five Dozen of Magic Rings", 3.99f, 60, 0, 0, string.Empty, "20", "UI/Ring2"));
            }
            else if (i == 5)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Small Pack of Magic Rings", 7.99f, 140, 0, 0, string.Empty, "40", "UI/Ring3"));
            }
            else if (i == 6)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Big Pack of Magic Rings", 15.99f, 320, 0, 0, string.Empty, "50", "UI/Ring4"));
            }
            else if (i == 7)
            {
                ParameterManager.ItemList.Add(ParameterManager.iap[i], new BuyInfo("Lots of Magic Rings", 29.99f, 800, 0, 0, string.Empty, "100", "UI/Ring5"));
            }
        }
    }

    /// <summary>
    /// Used for AndroidDianxin. Each id is matched by value instead of position: a known TOOL id
    /// gets its fixed entry, an unknown id is skipped, and a repeated id makes Dictionary.Add throw
    /// ArgumentException. Each key is the same literal that str was compared to, so the result is
    /// the same as keying by str.
    /// </summary>
    private void ItemInit_dianxin()
    {
        ParameterManager.ItemList = new Dictionary<string, BuyInfo>();
        foreach (string str in ParameterManager.iap)
        {
            if (str.Equals("TOOL1"))
            {
                ParameterManager.ItemList.Add("TOOL1", new BuyInfo("新手效率礼包", 6f, 50, 10000, 2, "金币妖精（效果：关卡内金币收益翻倍）", "xiangou", "PetImage/GoldPetImage"));
            }
            else if (str.Equals("TOOL7"))
            {
                ParameterManager.ItemList.Add("TOOL7", new BuyInfo("豪华闯关礼包", 18f, 200, 50000, 5, "护盾精灵（效果：关卡内拥有与房屋等血量护盾）", "xiangou", "PetImage/GuardPetImage"));
            }
            else if (str.Equals("TOOL8"))
            {
                ParameterManager.ItemList.Add("TOOL8", new BuyInfo("屋女执照", 2f, 0, 0, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "UI/Zhizhao"));
            }
            else if (str.Equals("TOOL2"))
            {
                ParameterManager.ItemList.Add("TOOL2", new BuyInfo("几个魔法戒指", 2f, 4, 0, 0, string.Empty, "0", "UI/Ring1"));
            }
            else if (str.Equals("TOOL3"))
            {
                ParameterManager.ItemList.Add("TOOL3", new BuyInfo("少量魔法戒指", 5f, 12, 0, 0, string.Empty, "20", "UI/Ring2"));
            }
            else if (str.Equals("TOOL4"))
            {
                ParameterManager.ItemList.Add("TOOL4", new BuyInfo("小袋魔法戒指", 10f, 30, 0, 0, string.Empty, "40", "UI/Ring3"));
            }
            else if (str.Equals("TOOL5"))
            {
                ParameterManager.ItemList.Add("TOOL5", new BuyInfo("大袋魔法戒指", 15f, 50, 0, 0, string.Empty, "50", "UI/Ring4"));
            }
            else if (str.Equals("TOOL6"))
            {
                ParameterManager.ItemList.Add("TOOL6", new BuyInfo("大堆魔法戒指", 20f, 80, 0, 0, string.Empty, "100", "UI/Ring5"));
            }
        }
    }

    /// <summary>
    /// Used for AndroidLiantong, with the same by-value scheme and the same entries as
    /// ItemInit_dianxin, mapped in order to 001 through 008.
    /// </summary>
    private void ItemInit_liantong()
    {
        ParameterManager.ItemList = new Dictionary<string, BuyInfo>();
        foreach (string str in ParameterManager.iap)
        {
            if (str.Equals("001"))
            {
                ParameterManager.ItemList.Add("001", new BuyInfo("新手效率礼包", 6f, 50, 10000, 2, "金币妖精（效果：关卡内金币收益翻倍）", "xiangou", "PetImage/GoldPetImage"));
            }
            else if (str.Equals("002"))
            {
                ParameterManager.ItemList.Add("002", new BuyInfo("豪华闯关礼包", 18f, 200, 50000, 5, "护盾精灵（效果：关卡内拥有与房屋等血量护盾）", "xiangou", "PetImage/GuardPetImage"));
            }
            else if (str.Equals("003"))
            {
                ParameterManager.ItemList.Add("003", new BuyInfo("屋女执照", 2f, 0, 0, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "UI/Zhizhao"));
            }
            else if (str.Equals("004"))
            {
                ParameterManager.ItemList.Add("004", new BuyInfo("几个魔法戒指", 2f, 4, 0, 0, string.Empty, "0", "UI/Ring1"));
            }
            else if (str.Equals("005"))
            {
                ParameterManager.ItemList.Add("005", new BuyInfo("少量魔法戒指", 5f, 12, 0, 0, string.Empty, "20", "UI/Ring2"));
            }
            else if (str.Equals("006"))
            {
                ParameterManager.ItemList.Add("006", new BuyInfo("小袋魔法戒指", 10f, 30, 0, 0, string.Empty, "40", "UI/Ring3"));
            }
            else if (str.Equals("007"))
            {
                ParameterManager.ItemList.Add("007", new BuyInfo("大袋魔法戒指", 15f, 50, 0, 0, string.Empty, "50", "UI/Ring4"));
            }
            else if (str.Equals("008"))
            {
                ParameterManager.ItemList.Add("008", new BuyInfo("大堆魔法戒指", 20f, 80, 0, 0, string.Empty, "100", "UI/Ring5"));
            }
        }
    }

    /// <summary>
    /// Used for AndroidYidongMM, with the same by-value scheme and entries, mapped in order to the
    /// eight ids whose last two digits run from 01 to 08.
    /// </summary>
    private void ItemInit_yidong()
    {
        ParameterManager.ItemList = new Dictionary<string, BuyInfo>();
        foreach (string str in ParameterManager.iap)
        {
            if (str.Equals("30000930023101"))
            {
                ParameterManager.ItemList.Add("30000930023101", new BuyInfo("新手效率礼包", 6f, 50, 10000, 2, "金币妖精（效果：关卡内金币收益翻倍）", "xiangou", "PetImage/GoldPetImage"));
            }
            else if (str.Equals("30000930023102"))
            {
                ParameterManager.ItemList.Add("30000930023102", new BuyInfo("豪华闯关礼包", 18f, 200, 50000, 5, "护盾精灵（效果：关卡内拥有与房屋等血量护盾）", "xiangou", "PetImage/GuardPetImage"));
            }
            else if (str.Equals("30000930023103"))
            {
                ParameterManager.ItemList.Add("30000930023103", new BuyInfo("屋女执照", 2f, 0, 0, 2, "并获得可使关卡获得金币量翻倍的金币精灵", "xiangou", "UI/Zhizhao"));
            }
            else if (str.Equals("30000930023104"))
            {
                ParameterManager.ItemList.Add("30000930023104", new BuyInfo("几个魔法戒指", 2f, 4, 0, 0, string.Empty, "0", "UI/Ring1"));
            }
            else if (str.Equals("30000930023105"))
            {
                ParameterManager.ItemList.Add("30000930023105", new BuyInfo("少量魔法戒指", 5f, 12, 0, 0, string.Empty, "20", "UI/Ring2"));
            }
            else if (str.Equals("30000930023106"))
            {
                ParameterManager.ItemList.Add("30000930023106", new BuyInfo("小袋魔法戒指", 10f, 30, 0, 0, string.Empty, "40", "UI/Ring3"));
            }
            else if (str.Equals("30000930023107"))
            {
                ParameterManager.ItemList.Add("30000930023107", new BuyInfo("大袋魔法戒指", 15f, 50, 0, 0, string.Empty, "50", "UI/Ring4"));
            }
            else if (str.Equals("30000930023108"))
            {
                ParameterManager.ItemList.Add("30000930023108", new BuyInfo("大堆魔法戒指", 20f, 80, 0, 0, string.Empty, "100", "UI/Ring5"));
            }
        }
    }
}
