/*
 * Bridges game code and whatever subscribes to its events. Each button method raises one event,
 * after first writing any arguments, such as ItemId or val, onto this instance for the handler to
 * read. Purchases run in two halves. A static SetItemType or SetHeroType call records the pending
 * product code, price and reward context in static fields and logs a "buy" event. A later
 * GetItemId or GetDurableItemId call then grants the reward that products names, logs revenue, and
 * saves via JsonManager. GetOpenShopState fills the shop and ad switches, and the two ad methods
 * raise their events only when the ad switch is on.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

public class OpenXliveTest : MonoBehaviour
{
    /// <summary>
    /// Each event is raised only from its matching method below and only when it has subscribers,
    /// because every raise sits behind a null check; with no subscribers those methods only log.
    /// </summary>
    public event EventHandler LoginOXLButtonPressed;
    public event EventHandler GameCenterButtonPressed;
    public event EventHandler SignUpOXLrButtonPressed;
    public event EventHandler LBUpOXLButtonPressed;
    public event EventHandler SubLBUpOXLButtonPressed;
    public event EventHandler GetShopDataOXLButtonPressed;
    public event EventHandler BuyItemOXLButtonPressed;
    public event EventHandler IsOpenShopButtonPressed;
    public event EventHandler FullScreenAdButtonPressed;
    public event EventHandler InterstitialScreenAdButtonPressed;
    public event EventHandler ManualGetShopData;

    /// <summary>
    /// Arguments for event handlers, written just before the raise: type and val for the SubLBUp
    /// and GetShopData events, ItemId and UseName for the BuyItem event.
    /// </summary>
    public int type;
    public int val;
    public string ItemId;
    public string UseName;
    /// <summary>
    /// Null until a shop data string arrives through GetShopData(string). The parameterless
    /// GetShopData resets it to null before raising ManualGetShopData, so a non-null value seen
    /// later was stored after that request.
    /// </summary>
    public static string shopData = null;

    /// <summary>
    /// Pending product code set by SetItemType or SetHeroType; the purchase callbacks choose the
    /// reward by substrings such as "LB", "JB", "TL" or "WN" in it.
    /// </summary>
    public static string products = null;
    public static bool shopState;
    public static bool adState;

    /// <summary>
    /// Reward context of the pending purchase. All of it is static, so a second setter call before
    /// the callback replaces the first purchase's context.
    /// </summary>
    public static int goldNum;
    public static int rmb;
    public static int itemType;
    public static int heroID;
    public static GameObject obj;
    public static StoreManager store;
    public static OpenXliveTest instance;

    /// <summary>
    /// Registers the static instance and starts with shop and ads switched off until
    /// GetOpenShopState reads the switches.
    /// </summary>
    private void Awake()
    {
        instance = this;
        shopState = false;
        adState = false;
    }
    
    public void Btn1OnClickGameOXL()
    {
        Debug.Log("tester test 1");
        if (GameCenterButtonPressed != null)
        {
            Debug.Log("tester test 2");
            GameCenterButtonPressed(this, EventArgs.Empty);
        }
    }

    public void Btn2OnClickIsOpenShop()
    {
        Debug.Log("tester test IsOpenShopButtonPressed");
        if (IsOpenShopButtonPressed != null)
        {
            IsOpenShopButtonPressed(this, EventArgs.Empty);
        }
    }

    public void Btn2OnClickLoginOXL()
    {
        Debug.Log("tester test 3");
        if (LoginOXLButtonPressed != null)
        {
            Debug.Log("tester test 4");
            LoginOXLButtonPressed(this, EventArgs.Empty);
        }
    }

    public void Btn2OnClickSignUpOXL()
    {
        Debug.Log("tester test 5");
        if (SignUpOXLrButtonPressed != null)
        {
            Debug.Log("tester test 6");
            SignUpOXLrButtonPressed(this, EventArgs.Empty);
        }
    }
	
	
    public void Btn2OnClickLBUpOXL()
    {
        Debug.Log("tester test LBUpOXL");
        if (LBUpOXLButtonPressed != null)
        {
            Debug.Log("tester test 6 LBUpOXL");			
            LBUpOXLButtonPressed(this, EventArgs.Empty);
        }
    }

    public void Btn2OnClickSubLBUpOXL()
    {
        Debug.Log("tester test 5  SubLBUpOXL");
        if (SubLBUpOXLButtonPressed != null)
        {
            Debug.Log("tester test 6 SubLBUpOXL");
            // Fixed values the handler reads from this instance; they are written only when a
            // subscriber exists.
            type = 0;
            val = 5333;
            SubLBUpOXLButtonPressed(this, EventArgs.Empty);
        }
    }

    public void Btn2OnClickGetShopData()
    {
        Debug.Log("tester test 5  ubLBUpOXL");
        if (GetShopDataOXLButtonPressed != null)
        {
            Debug.Log("tester test 6  SubLBUpOXL");
            type = 0;
            val = 5333;
            GetShopDataOXLButtonPressed(this, EventArgs.Empty);
        }
    }

    public void Btn2OnClickBuyItem(string i)
    {
        Debug.Log("tester test 5 BuyItem");
        if (BuyItemOXLButtonPressed != null)
        {
            Debug.Log("tester test 6 BuyItem");
            // An account named "temp" gets the device identifier appended, giving a name that
            // differs per device, while any other user name is passed unchanged.
            if (ParameterManager.userName.Equals("temp"))
            {
                UseName = ParameterManager.userName+ParameterManager.deviceUniqueIdentifier;
            }
            else
            {
                UseName =  ParameterManager.userName;
            }
            // The handler reads ItemId from the instance, so it must be set before the raise.
            ItemId = i;
            BuyItemOXLButtonPressed(this, EventArgs.Empty);
        }
    }
    
    public void UsePlayerID(string Id)
    {
        Debug.Log("tester test   UsePlayerID");
        Debug.Log(Id);
    }

    /// <summary>
    /// Stores the shop data string as received; it is not parsed here.
    /// </summary>
    public void GetShopData(string data)
    {
        Debug.Log("wp8 send shop data");
        shopData = data;
    }

    /// <summary>
    /// shopData is cleared only when a handler exists; otherwise the previous value stays.
    /// </summary>
    public void GetShopData()
    {
        Debug.Log("u3d request shop data");
        if (ManualGetShopData != null)
        {
            shopData = null;
            ManualGetShopData(this, EventArgs.Empty);
        }
    }
	
    /// <summary>
    /// Callback for a durable purchase. It returns without effect when no product is pending.
    /// Otherwise it unlocks the pending hero only for "WN" codes, then saves and logs rmb as
    /// revenue for every code. Id is only logged.
    /// </summary>
    public void GetDurableItemId(string Id)
    {
        if (products == null)
        {
            return;
        }
        Debug.Log("tester test   GetDurableItemId");
        Debug.Log(Id);
        if (products.Contains("WN"))
        {
            ParameterManager.SetRoleInfo(heroID);
            ParameterManager.SetRoleUnlockInfo(heroID);
            HeroUpgrade.initance.SelectHero(heroID);
        }

        JsonManager.JsonWriter();
        CountlyManager.SendLogMessage("payed Durable", products + "--" + ParameterManager.userName, Id);
        CountlyManager.SendRevenue(rmb);
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("道具", "类型" + products);
        CountlyManager.Emit("充值", 1, rmb, map);
    }

    /// <summary>
    /// Callback for a consumable purchase. It logs revenue first, then grants the reward of the
    /// first matching code in the chain below, and saves once at the end.
    /// </summary>
    public void GetItemId(string Id)
    {
        Debug.Log("tester test   GetItemId");
        Debug.Log(Id);
        CountlyManager.SendLogMessage("payed", products + "--" + ParameterManager.userName, Id);
        CountlyManager.SendRevenue(rmb);
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("道具", "类型" + products);
        CountlyManager.Emit("充值", 1, rmb, map);
        // Gold packs use itemType to pick extras: 0 gives gold only; 1 also calls Add(5) on each
        // of the first five itemdatas entries; 2 or more does both, then also sets guard stone
        // state 2 and destroys obj.
        if (products.Contains("LB") || products.Contains("JB"))
        {
            ParameterManager.SetGold(goldNum);
            SoundManager.instance.PlayOneShot(1);
            if (itemType > 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    ParameterManager.itemdatas[i].Add(5);
                }
            }
            if (itemType > 1)
            {
                ParameterManager.SetGuardStoneState(2);
                Destroy(obj);
            }
            // The label is built from rmb, for example 6 gives "6元礼包"; UpLoad then runs on the
            // StoreManager saved by SetItemType.
            CustomCount.instance.setType(rmb + "元礼包");
            store.UpLoad();
        }
        else if (products.Contains("TL"))
        {
            ParameterManager.SetPhysicalValue(50);
        }
        else if (products.Contains("WN"))
        {
            ParameterManager.SetRoleInfo(heroID);
            ParameterManager.SetRoleUnlockInfo(heroID);
            HeroUpgrade.initance.SelectHero(heroID);
        }
        //屋女执照：无限体力和每日礼包
        if (products == ParameterManager.iap[2])
        {
            // Reached by an exact match with iap[2], tested apart from the chain above, so such a
            // product also keeps any branch reward it matched there.
            ParameterManager.SetInfinitePhysicalValue(1);
        }
        // One save covers every reward granted above.
        JsonManager.JsonWriter();
    }
	
	/// <summary>
	/// Records a gold or item pack purchase and logs a "buy" event with zero revenue, because
	/// revenue is emitted only by the callbacks. r is divided by 100 with integer division, so 600
	/// gives 6 and 650 also gives 6, while the other two setters store r unchanged.
	/// </summary>
	public static void SetItemType(string p, GameObject o, int g, int r,int t,StoreManager s)
    {
		products = p;
		obj = o;
		goldNum = g;		
        itemType = t;
		rmb = r/100;
        store = s;
        CountlyManager.SendLogMessage("buy", products + "--" + ParameterManager.userName, rmb + "");
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("道具", "类型" + products);
        CountlyManager.Emit("购买", 1, 0, map);
    }

    /// <summary>
    /// Records a purchase without touching obj, goldNum, itemType or store, so those keep their
    /// values from any earlier call. Its analytics label uses "体力" in place of "类型".
    /// </summary>
    public static void SetItemType(string p, int r)
    {
        products = p;
        rmb = r;
        CountlyManager.SendLogMessage("buy", products + "--" + ParameterManager.userName, rmb + "");
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("道具", "体力" + products);
        CountlyManager.Emit("购买", 1, 0, map);
    }

    /// <summary>
    /// Records a hero unlock. The product code is "WN0" plus heroID + 1, so heroID 2 gives "WN03",
    /// which the callbacks route to the "WN" unlock branch; heroID 9 would give "WN010".
    /// </summary>
    public static void SetHeroType(int i,int r)
    {
        heroID = i;
        products = "WN0" + (1 + heroID);
        rmb = r;
        CountlyManager.SendLogMessage("buy", products + "--" + ParameterManager.userName, rmb + "");
        Dictionary<string, string> map = new Dictionary<string, string>();
        map.Add("屋女", "类型" + products);
        CountlyManager.Emit("购买", 1, 0, map);
    }

    /// <summary>
    /// The argument is ignored and both switches come from CountlyManager. Only the exact string
    /// "1" turns a switch on; null or any other value leaves it off.
    /// </summary>
    public void GetOpenShopState(string val)
    {
        Debug.Log("tester test   GetOpenShopState");
        String xiaomiShopState = CountlyManager.GetShopState();
        Debug.Log("shopSwitch:"+xiaomiShopState);
        if (xiaomiShopState != null && xiaomiShopState.Equals("1"))
        {
            shopState = true;
        }
        else
        {
            shopState = false;
        }

        Debug.Log("tester test   GetOpenADState");
        String adOpenState = CountlyManager.GetAdState();
        Debug.Log("adSwitch:" + adOpenState);
        if (adOpenState != null && adOpenState.Equals("1"))
        {
            adState = true;
        }
        else
        {
            adState = false;
        }
    }

    /// <summary>
    /// Raised only when subscribed and adState is on, so no ad event fires before GetOpenShopState
    /// has set the switch.
    /// </summary>
    public void OpenFullScreenAd()
    {
        Debug.Log("tester test FullScreenAdButtonPressed");
        if (FullScreenAdButtonPressed != null && adState)
        {
            FullScreenAdButtonPressed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Uses the same gate as OpenFullScreenAd, but raises the interstitial event.
    /// </summary>
    public void OpenInterstitialScreenAd()
    {
        Debug.Log("tester test FullScreenAdButtonPressed");
        if (InterstitialScreenAdButtonPressed != null && adState)
        {
            InterstitialScreenAdButtonPressed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Only logs; the argument is unused.
    /// </summary>
    public void OnBackKeyPress(String arg)
    {

        Debug.Log("backkey pressed");
    }
}
