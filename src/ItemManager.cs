/*
 * Sets up at most two battle item buttons from ParameterManager.itemToggles and runs the item
 * effects. Start maps each chosen item's type number to a slot in _ItemCD and to the handler at
 * the same position in callBack. A click either opens a buy window that pauses time, when the item
 * has no stock, or uses one item, applies its effect and records the new count. Timed buffs live
 * in static flags and timers that Update counts down, or in coroutines. ReastCDList must have run
 * before Start, because Start adds to the static _ItemList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour {
	
public UIButton item1;
public UIButton item2;
public UISprite itemSpriteCD1;
public UISprite itemSpriteCD2;
/// <summary>
/// Static so other classes can read the buff state; Awake resets both flags but not the timers.
/// </summary>
public static float skillBuffTime = 0;
public static float invincibleTime = 0;
public static List<ItemCD> _ItemList;
public static List<SkillCD> _SkillList;
public static bool skillBuff = false;
public static bool invincible = false;
private ItemType item1Type;
private ItemType item2Type;
private ItemCD itemCD1;
private ItemCD itemCD2;
/// <summary>
/// Indexed by item type number, and only the slots of chosen items are filled, so each handler
/// below works only when its own item was equipped.
/// </summary>
private ItemCD[] _ItemCD = new ItemCD[ParameterManager.itemCount];
private GameObject mana;
private List<EventDelegate.Callback> callBack = new List<EventDelegate.Callback>();
private int itemID;
private ItemData _Item;

private GameObject item_Health;
private GameObject item_PowerUp;
private GameObject item_Invincible;
private GameObject item_ManaShield;
private GameObject item_ManaShield_Boom;

/// <summary>
/// Set in Awake, so it refers to the most recently awakened manager.
/// </summary>
public static ItemManager instance;

void Awake()
{
	instance = this;
	skillBuff = false;
	invincible = false;
	// The position in this list is the item index that Start uses to pick a handler, so this order
	// must match the ItemType numbers and the _ItemCD slots that the handlers read (0 to 4).
	callBack.Add (new EventDelegate.Callback (AddHealth));
	callBack.Add (new EventDelegate.Callback (AddPower));
	callBack.Add (new EventDelegate.Callback (AddCDSpeed));
	callBack.Add (new EventDelegate.Callback (OpenInvincible));
	callBack.Add (new EventDelegate.Callback (OpenManaShield));
}

// Use this for initialization
void Start () {
	//预设
	item_Health = Resources.Load("Prefabs/Object/Item_Health") as GameObject;
	item_PowerUp = Resources.Load("Prefabs/Object/Item_PowerUp") as GameObject;
	item_Invincible = Resources.Load("Prefabs/Object/Item_Invincible") as GameObject;
	item_ManaShield = Resources.Load("Prefabs/Object/Item_ManaShield") as GameObject;
	item_ManaShield_Boom = Resources.Load("Prefabs/Object/Item_ManaShield_Boom") as GameObject;

	// The first button needs at least one chosen item and a level id of 0 or more; otherwise it is
	// hidden.
	if(ParameterManager.itemToggles.Count >= 1 && ParameterManager.nowLevelId >= 0)
	{
		itemCD1 = itemSpriteCD1.GetComponent<ItemCD>();
		item1Type = ParameterManager.itemToggles[0];
		itemID = (int)item1Type;
		_Item = ParameterManager.itemdatas[itemID];
		
		item1.normalSprite = _Item.itemName;
		itemSpriteCD1.spriteName = _Item.itemName;
		
		Item1Init (_Item);
		_ItemCD[itemID] = itemCD1;
		EventDelegate.Add(item1.onClick,callBack[itemID]);

		// Every chosen item except CDSpeed joins the shared _ItemList.
		if(itemID != (int)ItemType.CDSpeed)
		{
			_ItemList.Add (itemCD1);
		}
	}
	else
	{
		item1.gameObject.SetActive(false);
	}
	
	// The second button appears only when exactly two items are chosen.
	if(ParameterManager.itemToggles.Count == 2 && ParameterManager.nowLevelId >= 0)
	{
		itemCD2 = itemSpriteCD2.GetComponent<ItemCD>();
		item2Type = ParameterManager.itemToggles[1];
		itemID = (int)item2Type;
		_Item = ParameterManager.itemdatas[itemID];

		item2.normalSprite = _Item.itemName;
		itemSpriteCD2.spriteName = _Item.itemName;

		Item2Init (_Item);
		_ItemCD[itemID] = itemCD2;
		EventDelegate.Add(item2.onClick,callBack[itemID]);

		if(itemID != (int)ItemType.CDSpeed)
		{
			_ItemList.Add (itemCD2);
		}	
	}
	else
	{
		item2.gameObject.SetActive(false);
	}
}

// Update is called once per frame
void Update () {
	// Each frame subtracts the frame time from the timer. For example, 20 seconds at 60 frames per
	// second runs out after about 1200 frames, and then the power factor goes back to 1.
	if(skillBuff)
	{
		skillBuffTime -= Time.deltaTime;
		if(skillBuffTime <= 0)
		{
			skillBuff = false;
			ParameterManager.itemPowerFactor = 1;
		}
	}

	if(invincible)
	{
		invincibleTime -= Time.deltaTime;
		if(invincibleTime <= 0)
		{
			invincible = false;
			ParameterManager.isInvincible = false;
		}
	}
}

void Item1Init(ItemData data)
{
	BattleControll.item1 = data;
	itemCD1.data = data;
}

void Item2Init(ItemData data)
{
	BattleControll.item2 = data;
	itemCD2.data = data;
}

/// <summary>
/// Passes the handler that was clicked, so the buy window can call it again. Setting timeScale to 0
/// pauses the battle, and nothing here restores it.
/// </summary>
void OpenBuyWindow(ItemData data,EventDelegate.Callback call)
{
	BattleBuyItem.instance.OpenWindow (data, call);
	Time.timeScale = 0.0f;
}

public void AddHealth()
{
	//没有道具
	if (!_ItemCD[0].data.Number ())
	{
		OpenBuyWindow(_ItemCD[0].data,new EventDelegate.Callback(AddHealth));
	}
	//生命值已满
	else if (ParameterManager.GetPlayerHealth() >= 1.0f)
	{
		FloatingWindowManager.GetInistance().SpawnWarnning("生命值已满");
	}
	else
	{
		_ItemCD[0].UseIt ();
		_ItemCD[0].data.Use();
		SoundManager.instance.PlayOneShot (3);
		// The argument is half of playerHealth, truncated: 101 gives 50.
		ParameterManager.SetPlayerHealth((int)(ParameterManager.playerHealth * 0.5f));
		Instantiate(item_Health, new Vector3(-6.5f,-2f,0), Quaternion.identity);

		// Stores the remaining count for slot 0 after Use() has changed it.
		ParameterManager.SetItemNumInfo(0,_ItemCD[0].data.itemNum);
	}
}

public void AddPower()
{
	if (!_ItemCD[1].data.Number ()) 
	{
		OpenBuyWindow(_ItemCD[1].data,new EventDelegate.Callback(AddPower));
	}
	else
	{
		_ItemCD[1].UseIt ();
		_ItemCD[1].data.Use();

		// Plays the effect only in lanes whose hero name is not empty.
		if(!ParameterManager.topHeroName.Equals(string.Empty))
		{
			Instantiate(item_PowerUp, ParameterManager.pos_Top, Quaternion.identity);
		}
		if(!ParameterManager.centerHeroName.Equals(string.Empty))
		{
			Instantiate(item_PowerUp, ParameterManager.pos_Center, Quaternion.identity);
		}
		if(!ParameterManager.bottomHeroName.Equals(string.Empty))
		{
			Instantiate(item_PowerUp, ParameterManager.pos_Bottom, Quaternion.identity);
		}
		SoundManager.instance.PlayOneShot (2);
		// Using the item again while the buff runs resets the timer to 20 seconds; it does not add
		// to it.
		ParameterManager.itemPowerFactor = 3;
		skillBuffTime = 20f;
		skillBuff = true;

		ParameterManager.SetItemNumInfo(1,_ItemCD[1].data.itemNum);
	}
}  

public void AddCDSpeed()
{
	if (!_ItemCD[2].data.Number ()) 
	{
		OpenBuyWindow(_ItemCD[2].data,new EventDelegate.Callback(AddCDSpeed));
	}
	else
	{
		_ItemCD[2].UseIt ();
		_ItemCD[2].data.Use();
		StartCoroutine(CDSpeed());

		ParameterManager.SetItemNumInfo(2,_ItemCD[2].data.itemNum);
	}
}

public void OpenInvincible()
{
	if(!_ItemCD[3].data.Number())
	{
		OpenBuyWindow(_ItemCD[3].data,new EventDelegate.Callback(OpenInvincible));
	}
	else
	{
		_ItemCD[3].UseIt();
		_ItemCD[3].data.Use();
		// Each call resets invincibility to a full 5 seconds, which Update then counts down.
		this.Invincible();

		ParameterManager.SetItemNumInfo(3,_ItemCD[3].data.itemNum);
	}
}

public void Invincible()
{
	Instantiate(item_Invincible, new Vector3(-6f,-0.5f,0), Quaternion.identity);
	ParameterManager.isInvincible = true;
	invincibleTime = 5.0f;
	invincible = true;
}

public void OpenManaShield()
{
	if(!_ItemCD[4].data.Number())
	{
		OpenBuyWindow(_ItemCD[4].data,new EventDelegate.Callback(OpenManaShield));
	}
	else
	{
		_ItemCD[4].UseIt ();
		_ItemCD[4].data.Use();
		StartCoroutine (ManaShield());

		ParameterManager.SetItemNumInfo(4,_ItemCD[4].data.itemNum);
	}
}

/// <summary>
/// Adds 5 skill points at once and sets cdSpeed to 4 for 10 seconds. WaitForSeconds uses scaled
/// time, so a paused buy window stretches the effect.
/// </summary>
IEnumerator CDSpeed()
{
	ParameterManager.skillPoint += 5;
	ParameterManager.cdSpeed = 4;
	yield return new WaitForSeconds(10);
	ParameterManager.cdSpeed = 1;
}

/// <summary>
/// Creates new, empty lists; this must happen before Start adds to _ItemList.
/// </summary>
public static void ReastCDList()
{
	_ItemList = new List<ItemCD>();
	_SkillList = new List<SkillCD>();
}

/// <summary>
/// Fills the shield and keeps it for 30 seconds unless isShield is cleared sooner; a shield still
/// up gives way to the new one.
/// </summary>
IEnumerator ManaShield()
{
	ParameterManager.manaShield = ParameterManager.maxManaShield;
	ParameterManager.isShield = true;
	// Removes any earlier shield object before the new one is stored in mana.
	Destroy (mana);
	GameObject shield = mana = Instantiate (item_ManaShield)as GameObject;
	// Scaled time, so the 30 seconds stop while the buy window holds timeScale at 0.
	yield return new WaitForSeconds(30);
	// If isShield was already cleared elsewhere, or a newer shield took over, this skips the
	// destroy and its effect.
	if(ParameterManager.isShield && mana == shield)
	{
		ParameterManager.isShield = false;
		DestroyManaShield ();
	}
}

/// <summary>
/// Destroys the shield that is up, which mana holds.
/// </summary>
public void DestroyManaShield()
{
	Destroy (mana);
	// The burst appears at the same fixed position as the invincibility effect.
	Instantiate (item_ManaShield_Boom, new Vector3(-6f,-0.5f,0), Quaternion.identity);
}

}
