/*
 * Holds the game's global state in static fields and connects it to the save layer reached through
 * GameInfoManager. InitData loads the hero, speech, enemy, house, super-combo and item tables and
 * fills the fixed-size attribute arrays by ID offset. It then calls LoadData, which copies saved
 * progress into those fields. Initialization resets the per-battle values before a stage, and
 * in-battle code then changes health, score, combo, progress and attack through the setters. Most
 * Set methods change a field and write it back, and the Get methods read saved values into the
 * fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Every member is static, so the object returned by GetInstance carries no state of its own.
/// </summary>
public class ParameterManager
{
	public static string url = "http://192.168.1.105:9001/";
	public static string version = "1.12.12.1";
	public static bool on_off = true;
	public static bool convert_on_off = true;
	public const int LevelCount = 3;
	public const int StageCount = 12;
	public const int RoleCount = 9;
	public const int HouseCount = 3;
	public const int SuperComboCount = 3;
	public const int PetCount = 2;
	public const int itemCount = 5;
	public const int EnemyCount = 30;
	public static string[] iap;
	public static GameInfo.IAP platform;
	public static GameInfo.Language language;
	public static string android_pay;
	public static Dictionary<string, BuyInfo> ItemList;
	public static Dictionary<int, HeroSpeakData> heroSpeakData;
	public static Dictionary<int, HeroJson> heroData;
	public static HeroAttribute _HeroAttribute;
	public static HeroMessageData _HeroMessage;
	/// <summary>
	/// heroMessage and modeFactor take their length from heroAttribute, so all three arrays share
	/// one index: the hero ID minus 10001.
	/// </summary>
	public static HeroAttribute[] heroAttribute = new HeroAttribute[RoleCount];
	public static HeroMessageData[] heroMessage = new HeroMessageData[heroAttribute.Length];
	public static float[] modeFactor = new float[heroAttribute.Length];
	public static int[] _Attack;
	/// <summary>
	/// An entry set to 1 marks a role as recorded. SetRoleInfo fills this array and
	/// SetRoleUnlockInfo fills the separate unlocked array; GetUnlockInfo reloads both.
	/// </summary>
	public static int[] roleUnlocked = new int[RoleCount];
	public static int[] unlocked = new int[RoleCount];

	public static Dictionary<int, SuperComboJson> scData;
	public static SuperComboType superComboType;
	public static int[] superComboUnlocked = new int[SuperComboCount];
	public static Dictionary<int, HouseJson> housedatas;
	public static HouseAttribute[] houseAttribute = new HouseAttribute[HouseCount];
	/// <summary>
	/// One attack multiplier per house. HousePassiveForce rebuilds it and HeroAttack reads it by
	/// house index.
	/// </summary>
	public static float[] housePassiveForce = new float[houseAttribute.Length];
	public static int[] houseUnlocked = new int[HouseCount];
	public static int[] petUnlocked = new int[PetCount];
	public static string[] petName = new string[] { "GuardPet", "GoldPet" };
	public static int itemPowerFactor;
	public static int skillPowerFactor;
	public static float playerHealth = 1000;
	public static float nowHealth;
	/// <summary>
	/// At stage start, a value of 2 makes Initialization give the stone its full guardStoneHealth,
	/// and any other value leaves the stone at 0. SetGuardStoneState sets this value.
	/// </summary>
	public static int isGuardStone;
	public static float cdSpeed = 1;
	public static float guardStoneHealth = 500;
	public static float nowStoneHealth;
	public static int doubleGold = 1;

	public static Dictionary<int, EnemyJson> enemydatas;
	public static int[] enemyUnlocked = new int[EnemyCount];
	public static int enemy_Shijuren_Health = 20000;
	public static int enemy_Shijuren_ShitouHealth = 5000;
	public static int enemy_Shijuren_Power = 400;
	public static int enemy_Yaosai_Health = 20000;
	public static int enemy_Yaosai_ZhongnuHealth = 2000;
	public static int enemy_Yaosai_HuopaoHealth = 3000;
	public static int enemy_Yaosai_NujianPower = 120;
	public static int enemy_Yaosai_PaodanPower = 120;
	public static int enemy_Heiyanlong_Health = 50000;
	public static int enemy_Heiyanlong_HuoqiuPower = 500;
	public static int enemy_Heiyanlong_HuolongguoPower = 800;

	public static string bullet_Lianjinshi_PoolName = "Lianjinshi";
	public static string bullet_Huoqiangshou_PoolName = "Huoqiangshou";
	public static string bullet_Jinglinggongshou_PoolName = "Jinglinggongshou";
	public static string bullet_Renougongzhu_PoolName = "Renougongzhu";
	public static string bullet_Shimozhaohuanshi_PoolName = "Shimozhaohuanshi";
	public static string bullet_Geji_PoolName = "Geji";
	public static string bullet_Maoniang_PoolName = "Maoniang";
	public static string bullet_Jisi_PoolName = "Jisi";
	public static string deviceUniqueIdentifier;
	public static string playerName;
	public static string userName;
	public static string saveDataTime;
	public static DateTime goldStageTime;
	public static DateTime physicalTime;
	public static int levelUnlocked = 0;
	public static int stageUnlocked = 0;
	public static int nowLevelId = 0;
	public static int nowStageId = 0;
	/// <summary>
	/// Stamina. GetPhysicalValue regenerates it only while it is below 50 and clamps regeneration
	/// at 50. SetPhysicalValue adds to it without a cap.
	/// </summary>
	public static int physicalValue = 50;
	/// <summary>
	/// A value of 1 makes SetPhysicalValue ignore changes and enables the daily gift check in
	/// GetInfinitePhysicalValue.
	/// </summary>
	public static int infinitePhysical = 0;
	public static string get_gift_time = string.Empty;
	public static int endlessWave = 0;
	public static int levelHighScore;
	public static int endlessHighScore;
	public static int houseID;
	/// <summary>
	/// -1 until GetPetSelectInfo or SetPetSelectInfo assigns a pet.
	/// </summary>
	public static int petID = -1;
	public static string topHeroName = string.Empty;
	public static string centerHeroName = "Huoqiangshou";
	public static string bottomHeroName = string.Empty;
	public static int isVictory;
	public static bool isTimeStop = false;
	public static bool isBuyItemTime = false;
	public static bool blank_Active = true;
	public static bool autoShoot = true;
	public static bool isShimoheidong = false;
	public static bool isJisiDun = false;
	public static float score;
	public static float maxStateProgress;
	public static int gold = 0;
	public static int ring = 0;
	public static int battleGold = 0;
	public static int skillPoint;
	public static float progress;
	public static int comboNum;
	public static int maxComboNum;
	public static int levelStar;
	/// <summary>
	/// Seconds since the last combo hit. SetComb resets it to 0, GetCombAlpha advances it, and
	/// Initialization sets it to _Comb_Time so the combo display starts fully faded.
	/// </summary>
	public static float comb_Alpha;
	/// <summary>
	/// Combo window in seconds. Once comb_Alpha reaches it, GetCombAlpha drops comboNum to 0.
	/// </summary>
	private static float _Comb_Time = 3.0f;
	public static List<GameObject> enemyArray = new List<GameObject>();
	public static List<GameObject> bossArray = new List<GameObject>();
	public static List<GameObject> otherArray = new List<GameObject>();
	public static List<ItemType> itemToggles = new List<ItemType>();
	public static Dictionary<int, ItemJson> itemjson;
	public static ItemData[] itemdatas = new ItemData[itemCount];
	public static int[] _ItemNum = new int[itemCount];
	public static string itemType;
	public static bool isInvincible = false;
	public static bool isShield = false;
	public static int manaShield;
	public static int maxManaShield = 1000;
	public static Vector3 pos_Top;
	public static Vector3 pos_Center;
	public static Vector3 pos_Bottom;
	public static Vector3 goldPos;
	public static Vector3 goldBoomPos;
	public static Vector3 scorePos;
	public static Vector3 scoreBoomPos;
	public static Transform player;
	public static Vector3 blank_Pos;
	public static Vector3 spawnPos;//用于记录资源召唤的位置
	public static SpawnPool goldPool;
	public static SpawnPool buffPool;
	public static SpawnPool superComboPool;
	public static SpawnPool bulletPool;
	public static SpawnPool housePool;
	public static SpawnPool floatingWindowPool;

	static ParameterManager instance;
	/// <summary>
	/// Creates the instance on the first call and returns the same one afterwards.
	/// </summary>
	public static ParameterManager GetInstance() {
		if(instance == null) {
			instance = new ParameterManager();
		}
		return instance;
	}

	/// <summary>
	/// 初始化关卡变量
	/// </summary>
	public static void Initialization() {
		// Reads houseAttribute[houseID], so the house table and the saved house selection must
		// already be loaded by InitData and LoadData.
		InitPlayerHealth();
		// Allocated here for each battle. HeroAttack writes into this array, so calling it before
		// Initialization fails on a null array.
		_Attack = new int[RoleCount];
		comb_Alpha = _Comb_Time;
		progress = 0;
		score = 0;
		battleGold = 0;
		// Level and stage both equal to -2 select a special stage that starts with 99 skill points
		// instead of 3.
		if(ParameterManager.nowLevelId == -2 && ParameterManager.nowStageId == -2) {
			skillPoint = 99;
		} else {
			skillPoint = 3;
		}
		comboNum = 0;
		maxComboNum = 0;
		endlessWave = 0;
		levelStar = 0;
		maxStateProgress = 200;
		itemPowerFactor = 1;
		skillPowerFactor = 1;
		cdSpeed = 1;
		isTimeStop = false;
		isBuyItemTime = false;
		isInvincible = false;
		isShield = false;
		isShimoheidong = false;
		isJisiDun = false;
		// Only stone state 2 starts the stage with a full stone; any other state gives 0, so
		// SetPlayerHealth sends damage straight to the player.
		if(isGuardStone == 2) {
			nowStoneHealth = guardStoneHealth;
		} else {
			nowStoneHealth = 0;
		}
		// Clears the tracked object lists so references from the previous stage are not carried
		// over.
		enemyArray.Clear();
		bossArray.Clear();
		otherArray.Clear();
	}

	public static void InitPlayerHealth() {
		// Max health comes from the chosen house, and current health starts full. For example, a
		// house with 1500 health gives nowHealth 1500.
		playerHealth = houseAttribute[houseID].health;
		nowHealth = playerHealth;
	}

	/// <summary>
	/// 初始化所有配置信息
	/// </summary>
	public static void InitData() {
		deviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
		heroData = HeroJson.GetInstance().Load();
		heroSpeakData = HeroSpeakData.GetInstance().Load();
		enemydatas = EnemyJson.GetInstance().Load();
		housedatas = HouseJson.GetInstance().Load();
		scData = SuperComboJson.GetInstance().Load();
		itemjson = ItemJson.GetInstance().Load();
		int index;
		// Table IDs are turned into array slots by subtracting a base, e.g. heroID 10003 goes to
		// slot 2. Every ID must fall inside RoleCount slots, or the assignment is out of range.
		foreach(KeyValuePair<int, HeroJson> kvp in heroData) {
			index = kvp.Value.heroID;
			heroAttribute[index - 10001] = new HeroAttribute(kvp.Value);
			heroMessage[index - 10001] = new HeroMessageData(kvp.Value);
		}
		// House IDs start at 20001, so houseID 20002 lands in slot 1. Slots must stay below
		// HouseCount.
		foreach(KeyValuePair<int, HouseJson> kvp in housedatas) {
			index = kvp.Value.houseID;
			houseAttribute[index - 20001] = new HouseAttribute(kvp.Value);
		}
		// Item IDs are 1-based, so itemID 1 fills slot 0. GetItemNumInfo later calls into every
		// one of the itemCount slots, so each slot needs a row here.
		foreach(KeyValuePair<int, ItemJson> kvp in itemjson) {
			index = kvp.Value.itemID;
			itemdatas[index - 1] = new ItemData(kvp.Value);
		}
		// Must run after the arrays above are filled, because LoadData reads heroMessage[0],
		// heroAttribute[0] and itemdatas.
		LoadData();
	}

	/// <summary>
	/// 读取 玩家 本地进度记录 信息
	/// </summary>
	public static void LoadData() {
		// Defaults the current hero to slot 0 before the saved selections are read.
		_HeroMessage = heroMessage[0];
		_HeroAttribute = heroAttribute[0];
		AchievementSystem.loadValue();
		goldStageTime = GoldStageController.LoadTime();
		saveDataTime = JsonManager.GetString("savedatatime", "没有存档");
		GetStageInfo();
		GameInfoManager.GetInstance().GetAllStageInfo();
		// Unlock state is read before the per-hero mode flags and selections.
		GetUnlockInfo();
		GetModeInfo();
		GetHeroSelectInfo();
		GetHouseSelectInfo();
		GetItemNumInfo();
		GetItemSelectInfo();
		GetSuperComboSelectInfo();
		GetPetSelectInfo();
		GetGoldInfo();
		GetRingInfo();
		// Reads the saved level of every hero and house and calls Init on each one, so every array
		// slot must have been filled by InitData.
		GetAllLevelInfo();
		GetLevelHighScore();
		GetEndlessHighScore();
		// Runs after GetModeInfo. The two read different saved values: GetModeInfo reads the
		// unlock flags, and this call reads the chosen attack mode.
		GetHeroModeInfo();
		GetPlayerName();
		GetPhysicalValue();
	}

	/// <summary>
	/// 把子弹执行组件放入全局变量到所需的变量中
	/// </summary>
	public static void SetPool() {
		// Each name must match a pool registered with PoolManager. DespwanPool and the in-battle
		// spawning use these fields, so this must run before either.
		bulletPool = PoolManager.Pools["EnemyBullet"];
		goldPool = PoolManager.Pools["Gold"];
		buffPool = PoolManager.Pools["Buff"];
		superComboPool = PoolManager.Pools["SuperCombo"];
		housePool = PoolManager.Pools["House"];
		floatingWindowPool = PoolManager.Pools["FloatingWindow"];
	}

	#region -----本地存档的取值存值法-----

	/// <summary>
	/// 设置玩家名字
	/// </summary>
	/// <param name="n"> 名字n</param>
	public static void SetPlayerName(string n) {
		playerName = n;
		GameInfoManager.GetInstance().SetPlayerName(n);
	}

	/// <summary>
	/// 得到玩家名字
	/// </summary>
	/// <returns> 返回玩家名字</returns>
	public static string GetPlayerName() {
		playerName = GameInfoManager.GetInstance().GetPlayerName();
		return playerName;
	}

	/// <summary>
	/// 获取 英雄选择配置
	/// </summary>
	public static void GetHeroSelectInfo() {
		// Fills all three lane names by reference from the save. The defaults set in the field
		// declarations apply only until this call.
		GameInfoManager.GetInstance().GetHeroSelectInfo(ref topHeroName, ref centerHeroName, ref bottomHeroName);
	}

	/// <summary>
	/// 设置 英雄选择配置
	/// </summary>
	public static void SetHeroSelectInfo() {
		GameInfoManager.GetInstance().SetHeroSelectInfo(topHeroName, centerHeroName, bottomHeroName);
	}

	/// <summary>
	/// 得到房屋选择信息
	/// </summary>
	public static void GetHouseSelectInfo() {
		GameInfoManager.GetInstance().GetHouseSelectInfo(ref houseID);
	}

	/// <summary>
	/// 设置房屋选择信息
	/// </summary>
	/// <param name="id"> 玩家选择的房子类型</param>
	public static void SetHouseSelectInfo(int id) {
		houseID = id;
		GameInfoManager.GetInstance().SetHouseSelectInfo(houseID);
	}

	/// <summary>
	/// 得到道具数量信息
	/// </summary>
	public static void GetItemNumInfo() {
		// Reads the saved counts into _ItemNum, then pushes each count into its ItemData. This
		// needs itemdatas filled by InitData.
		GameInfoManager.GetInstance().GetItemNumInfo(_ItemNum);
		for(int i = 0 ; i < itemCount ; i++) {
			itemdatas[i].SetItemNum(_ItemNum[i]);
		}
	}

	/// <summary>
	/// 设置道具数量信息
	/// </summary>
	/// <param name="itemID">道具 I D</param>
	/// <param name="itemNum">道具 数量</param>
	public static void SetItemNumInfo(int itemID, int itemNum) {
		GameInfoManager.GetInstance().SetItemNumInfo(itemID, itemNum);
	}

	/// <summary>
	/// 获取道具数据
	/// </summary>
	public static void GetItemSelectInfo() {
		// The list is cleared first, so reloading does not add duplicate selections. Slots 1 and 2
		// are read through the shared itemType field.
		itemToggles.Clear();
		GameInfoManager.GetInstance().GetItemSelectInfo(1, ref itemType);
		ItemSelect(itemType);
		GameInfoManager.GetInstance().GetItemSelectInfo(2, ref itemType);
		ItemSelect(itemType);
	}

	/// <summary>
	/// Maps a saved item name to its ItemType. An unknown or empty name adds nothing, so fewer than
	/// two toggles can result.
	/// </summary>
	public static void ItemSelect(string str) {
		switch(str) {
			case "Health":
				itemToggles.Add(ItemType.Health);
				break;
			case "Power":
				itemToggles.Add(ItemType.Power);
				break;
			case "CDSpeed":
				itemToggles.Add(ItemType.CDSpeed);
				break;
			case "Invincible":
				itemToggles.Add(ItemType.Invincible);
				break;
			case "ManaShield":
				itemToggles.Add(ItemType.ManaShield);
				break;
		}
	}

	/// <summary>
	/// 设置道具选择信息
	/// </summary>
	public static void SetItemSelectInfo() {
		// Names are written with ToString so they match the cases in ItemSelect. A slot left empty
		// is written as an empty name, which reads back as absent (slot 2 then repeats slot 1).
		switch(itemToggles.Count) {
			case 0:
				GameInfoManager.GetInstance().SetItemSelectInfo(1, string.Empty);
				GameInfoManager.GetInstance().SetItemSelectInfo(2, string.Empty);
				break;
			case 1:
				GameInfoManager.GetInstance().SetItemSelectInfo(1, itemToggles[0].ToString());
				GameInfoManager.GetInstance().SetItemSelectInfo(2, string.Empty);
				break;
			case 2:
				GameInfoManager.GetInstance().SetItemSelectInfo(1, itemToggles[0].ToString());
				GameInfoManager.GetInstance().SetItemSelectInfo(2, itemToggles[1].ToString());
				break;
		}
	}

	/// <summary>
	/// 写入本地超级必杀数据
	/// </summary>
	/// <param name="superComboType"> 超级技能 类别 写入本地存档</param>
	public static void SetSuperComboSelectInfo(int superComboType) {
		GameInfoManager.GetInstance().SetSuperComboSelectInfo(superComboType);
	}

	/// <summary>
	/// 获取本地超级必杀数据
	/// </summary>
	public static void GetSuperComboSelectInfo() {
		// The saved integer is cast straight to the enum; no range check is done here.
		superComboType = (SuperComboType)GameInfoManager.GetInstance().GetSuperComboSelectInfo();
	}

	/// <summary>
	/// 获取本地宠物数据
	/// </summary>
	public static void GetPetSelectInfo() {
		GameInfoManager.GetInstance().GetPetSelectInfo(ref petID);
	}

	/// <summary>
	/// 设置宠物信息到本地存档中
	/// </summary>
	/// <param name="id"> 宠物的类别</param>
	public static void SetPetSelectInfo(int id) {
		petID = id;
		GameInfoManager.GetInstance().SetPetSelectInfo(petID);
	}

	/// <summary>
	/// 得到金币数量信息
	/// </summary>
	public static void GetGoldInfo() {
		GameInfoManager.GetInstance().GetGoldInfo(ref gold);
	}

	/// <summary>
	/// 设置金币数量信息
	/// </summary>
	public static void SetGoldInfo() {
		GameInfoManager.GetInstance().SetGoldInfo(gold);
	}

	/// <summary>
	/// 得到魔法戒指数量信息
	/// </summary>
	public static void GetRingInfo() {
		GameInfoManager.GetInstance().GetRingInfo(ref ring);
	}

	/// <summary>
	/// 设置魔法戒指数量信息
	/// </summary>
	public static void SetRingInfo() {
		GameInfoManager.GetInstance().SetRingInfo(ring);
	}

	/// <summary>
	/// 得到守护石信息
	/// </summary>
	public static void GetGuardStoneInfo() {
		isGuardStone = GameInfoManager.GetInstance().GetGuardStoneInfo();
	}

	/// <summary>
	/// 设置守护石信息
	/// </summary>
	/// <param name="guardState">Guard state.</param>
	public static void SetGuardStoneState(int guardState) {
		// Setting the state to 2 refills the stone at once. Any positive state also unlocks pet 0
		// through SetPetInfo.
		isGuardStone = guardState;
		if(isGuardStone == 2) {
			nowStoneHealth = guardStoneHealth;
		}
		GameInfoManager.GetInstance().SetGuardStoneInfo(isGuardStone);
		if(guardState > 0) {
			SetPetInfo(0);
		}
	}

	/// <summary>
	/// 得到英雄和房屋的等级
	/// </summary>
	public static void GetAllLevelInfo() {
		for(int i = 0 ; i < heroAttribute.Length ; i++) {
			GetLevelInfo(heroAttribute[i]);
		}
		for(int i = 0 ; i < houseAttribute.Length ; i++) {
			GetLevelInfo(houseAttribute[i]);
		}
	}

	/// <summary>
	/// 得到英雄的等级
	/// </summary>
	/// <param name="attribute"> 英雄属性</param>
	public static void GetLevelInfo(HeroAttribute attribute) {
		// The level is keyed by heroName. Init runs after lv is assigned so the attribute reflects
		// the loaded level.
		attribute.lv = GameInfoManager.GetInstance().GetLevelInfo(attribute.heroName);
		attribute.Init();
	}

	/// <summary>
	/// 得到房屋的等级
	/// </summary>
	/// <param name="attribute"> 房屋属性</param>
	public static void GetLevelInfo(HouseAttribute attribute) {
		// The level is keyed by houseName, and Init runs after lv is assigned.
		attribute.lv = GameInfoManager.GetInstance().GetLevelInfo(attribute.houseName);
		attribute.Init();
	}

	/// <summary>
	/// 设置英雄等级
	/// </summary>
	/// <param name="attribute"> 英雄属性</param>
	public static void SetLevelInfo(HeroAttribute attribute) {
		GameInfoManager.GetInstance().SetLevelInfo(attribute.heroName, attribute.lv);
	}

	/// <summary>
	/// 设置房屋等级
	/// </summary>
	/// <param name="attribute"> 房屋属性</param>
	public static void SetLevelInfo(HouseAttribute attribute) {
		GameInfoManager.GetInstance().SetLevelInfo(attribute.houseName, attribute.lv);
	}

	/// <summary>
	/// 获取英雄所有模式信息
	/// </summary>
	public static void GetHeroModeInfo() {
		for(int i = 0 ; i < heroMessage.Length ; i++) {
			HeroModeInfo(heroMessage[i]);
		}
	}

	/// <summary>
	/// 获取英雄模式信息
	/// </summary>
	/// <param name="message">英雄信息</param>
	public static void HeroModeInfo(HeroMessageData message) {
		// Saved values 1 to 3 select DefaultMode, ExtendMode1 and ExtendMode2. Any other value
		// leaves message.mode as it was.
		switch(GameInfoManager.GetInstance().GetHeroModeInfo(message.heroName)) {
			case 1:
				message.mode = AttackMode.DefaultMode;
				break;
			case 2:
				message.mode = AttackMode.ExtendMode1;
				break;
			case 3:
				message.mode = AttackMode.ExtendMode2;
				break;
		}
	}

	/// <summary>
	/// 设置英雄模式信息
	/// </summary>
	/// <param name="key">模式选择类型</param>
	/// <param name="lv">模式选择等级</param>
	public static void SetHeroModeInfo(string key, int lv) {
		GameInfoManager.GetInstance().SetHeroModeInfo(key, lv);
	}

	/// <summary>
	/// 获取得分信息
	/// </summary>
	/// <param name="_Score"> 玩家输出位置 分数</param>
	/// <param name="_Combo"> 玩家输出位置 连击</param>
	/// <param name="_Star"> 玩家输出位置 星星数量</param>
	public static void GetScoreInfo(ref int _Score, ref int _Combo, ref int _Star) {
		GameInfoManager.GetInstance().GetScoreInfo(nowLevelId, nowStageId, ref _Score, ref _Combo, ref _Star);
	}

	/// <summary>
	/// 获取关卡最高分数
	/// </summary>
	/// <returns><c>true</c>, if all score info was gotten, <c>false</c> otherwise.</returns>
	public static bool GetAllScoreInfo() {
		// Raises the stored level record only when the new total is higher. It returns true in
		// that case so callers can react to a new record.
		int value = GameInfoManager.GetInstance().GetAllScoreInfo();
		if(value > levelHighScore) {
			levelHighScore = value;
			GameInfoManager.GetInstance().SetLevelHighScore(levelHighScore);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 设置 无尽模式最高分值 同时判断是否 刷新世界记录
	/// </summary>
	/// <param name="s"> 分数.</param>
	/// <returns><c>true</c>, if endless highscore was set, <c>false</c> otherwise.</returns>
	public static bool SetEndlessHighScore(int s) {//无尽最高分
		// Only a strictly higher score is stored. For example, with a record of 900, a score of
		// 900 returns false and 901 returns true and is saved.
		if(s > endlessHighScore) {
			endlessHighScore = s;
			GameInfoManager.GetInstance().SetEndlessHighScore(endlessHighScore);
			return true;
		}
		return false;
	}

	/// <summary>
	/// 获取普通关卡记录
	/// </summary>
	public static void GetLevelHighScore() {
		levelHighScore = GameInfoManager.GetInstance().GetLevelHighScore();
	}

	/// <summary>
	/// 获取无尽模式记录
	/// </summary>
	public static void GetEndlessHighScore() {
		endlessHighScore = GameInfoManager.GetInstance().GetEndlessHighScore();
	}

	/// <summary>
	/// 解锁 H5的后面关卡
	/// </summary>
	/// <returns><c>true</c>, if stage was unLocked, <c>false</c> otherwise.</returns>
	public static bool UnLockStage() {
		// True when the stage just played is at or beyond the saved unlock point, e.g. unlocked
		// (1,4) and played (1,4) gives true, while replaying (1,2) gives false.
		if(nowLevelId >= levelUnlocked && nowStageId >= stageUnlocked) {
			//当前关卡id大于或等于记录解锁关卡id && 当前关卡id大于或等于记录解锁关卡id 
			return true;//解锁
		}
		return false;
	}

	/// <summary>
	/// 设置关卡信息
	/// </summary>
	public static void SetStageInfo() {
		// The unlock flag is computed before saving, then GetStageInfo re-reads levelUnlocked and
		// stageUnlocked so later checks see the new progress.
		GameInfoManager.GetInstance().SetStageInfo(nowLevelId, nowStageId, (int)score, maxComboNum, levelStar, UnLockStage());
		GetStageInfo();
	}

	/// <summary>
	/// 获取关卡信息
	/// </summary>
	public static void GetStageInfo() {
		GameInfoManager.GetInstance().GetStageInfo(ref levelUnlocked, ref stageUnlocked);
	}

	/// <summary>
	/// 写入本地存档信息  英雄解锁记录
	/// </summary>
	/// <param name="state"> 英雄id </param>
	public static void SetRoleInfo(int state) {
		GameInfoManager.GetInstance().SetRoleInfo(state);
		// The state value is used as the array index, so it must be below RoleCount.
		roleUnlocked[state] = 1;
	}

	public static void SetRoleUnlockInfo(int state) {
		GameInfoManager.GetInstance().SetRoleUnlcokInfo(state);
		unlocked[state] = 1;
	}

	public static void SetHouseInfo(int num) {
		GameInfoManager.GetInstance().SetHouseUnlcokInfo(num);
		houseUnlocked[num] = 1;
	}

	public static void SetSuperComboInfo(int num) {
		GameInfoManager.GetInstance().SetSuperComboInfo(num);
		superComboUnlocked[num] = 1;
	}

	public static void SetPetInfo(int num) {
		GameInfoManager.GetInstance().SetPetInfo(num);
		petUnlocked[num] = 1;
	}

	public static void SetEnemyInfo(int num) {
		// Skips indices at or beyond EnemyCount, skips during the NewPlayer help state, and skips
		// enemies already recorded, so each enemy is written to the save at most once.
		if(num < EnemyCount && HelperManager.state != HelperManager.HelpState.NewPlayer && enemyUnlocked[num] != 1) {
			GameInfoManager.GetInstance().SetEnemyUnlcokInfo(num, 1);
			enemyUnlocked[num] = 1;
		}
	}

	/// <summary>
	/// The array needs at least EnemyCount entries. Only "1" marks an enemy as unlocked; other
	/// values leave its current flag unchanged.
	/// </summary>
	public static void SetEnemyInfo(string[] num) {
		for(int i = 0 ; i < EnemyCount ; i++) {
			if(num[i].Equals("1")) {
				GameInfoManager.GetInstance().SetEnemyUnlcokInfo(i, 1);
				enemyUnlocked[i] = 1;
			}
		}
	}

	/// <summary>
	/// 获取解锁信息
	/// </summary>
	public static void GetUnlockInfo() {
		GameInfoManager.GetInstance().GetRoleInfo(roleUnlocked);
		GameInfoManager.GetInstance().GetRoleUnLockInfo(unlocked);
		GameInfoManager.GetInstance().GetHouseUnlcokInfo(houseUnlocked);
		GameInfoManager.GetInstance().GetSuperComboInfo(superComboUnlocked);
		// The guard stone state is read here alongside the unlock arrays, so Initialization
		// already sees it at stage start.
		GetGuardStoneInfo();
		GameInfoManager.GetInstance().GetPetInfo(petUnlocked);
		GameInfoManager.GetInstance().GetEnemyUnlcokInfo(enemyUnlocked);
	}

	/// <summary>
	/// 获取英雄模式信息
	/// </summary>
	public static void GetModeInfo() {
		for(int i = 0 ; i < heroMessage.Length ; i++) {
			ModeInfo(heroMessage[i], i);
		}
	}

	/// <summary>
	/// 读取本地存档信息 英雄模式记录
	/// </summary>
	/// <param name="message">英雄信息</param>
	/// <param name="heroID">英雄ID</param>
	public static void ModeInfo(HeroMessageData message, int heroID) {
		// The mode flags are keyed by the array position passed in, which is the hero index, not
		// the table hero ID.
		message.isMode1 = GameInfoManager.GetInstance().GetModeInfo(1, heroID);
		message.isMode2 = GameInfoManager.GetInstance().GetModeInfo(2, heroID);
	}

	/// <summary>
	/// 设置英仄模式信息
	/// </summary>
	/// <param name="mode">模式 Ⅰ , Ⅱ</param>
	/// <param name="state">解锁状态</param>
	/// <param name="heroID">英雄 ID</param>
	public static void SetModeInfo(int mode, int state, int heroID) {
		// The save is always written. The cached flag is updated only for mode 1 or 2, and
		// Convert.ToBoolean turns any nonzero state into true.
		GameInfoManager.GetInstance().SetModeInfo(mode, state, heroID);
		if(mode == 1) {
			heroMessage[heroID].isMode1 = Convert.ToBoolean(state);
		} else if(mode == 2) {
			heroMessage[heroID].isMode2 = Convert.ToBoolean(state);
		}
	}

	/// <summary>
	/// 得到体力值
	/// </summary>
	public static void GetPhysicalValue() {
		physicalValue = GameInfoManager.GetInstance().GetPhysicalValue();
		physicalTime = PhysicalValue.LoadTime();
		if(physicalValue < 50) {
			// Positive means the next recovery time is still ahead; negative means it has already
			// passed.
			TimeSpan tempTime = physicalTime - DateTime.Now;
			PhysicalValue.StartTime();
			Debug.Log(tempTime);
			// The recovery time has passed. Each 3 elapsed minutes restores one point, plus one
			// for the overdue tick. For example, 10 minutes past gives oldMinutes -10, so -10 / -3
			// + 1 = 4 points.
			if(tempTime.Hours <= 0 && tempTime.Minutes <= 0 && tempTime.Seconds <= 0) {
				int oldMinutes = tempTime.Days * 24 * 60 + tempTime.Hours * 60 + tempTime.Minutes;
				Debug.Log((oldMinutes / -3 + 1));
				physicalValue += oldMinutes / -3 + 1;
				if(physicalValue > 50) {
					physicalValue = 50;
				}
				GameInfoManager.GetInstance().SetPhysicalValue(physicalValue);
				// Works out the next tick from the leftover minutes. In the 10-minutes-past case,
				// -10 % 3 is -1 in C#, so with 0 leftover seconds the next tick is 1 minute plus
				// 60 seconds from now.
				physicalTime = DateTime.Now.AddMinutes(2 + tempTime.Minutes % 3).AddSeconds(60 + tempTime.Seconds);
			} else {
				// Time still remains, so the recovery time is rebuilt from the remaining minutes
				// and seconds only.
				physicalTime = DateTime.Now.AddMinutes(tempTime.Minutes).AddSeconds(tempTime.Seconds);
			}
			PhysicalValue.SaveTime(physicalTime);
		}
	}

	/// <summary>
	/// 设置体力值
	/// </summary>
	public static void SetPhysicalValue(int value) {
		// Adds the signed amount unless stamina is infinite, so spending and gaining both go
		// through here. There is no cap at 50 here.
		if(infinitePhysical != 1) {
			physicalValue += value;
			GameInfoManager.GetInstance().SetPhysicalValue(physicalValue);
		}
	}

	/// <summary>
	/// 设置无限体力
	/// </summary>
	public static void SetInfinitePhysicalValue(int is_buy) {
		infinitePhysical = is_buy;
		GameInfoManager.GetInstance().SetInfinitePhysicalInfo(infinitePhysical);
		// Buying infinite stamina stores today's date, which IsGiftOut later compares against.
		if(is_buy == 1) {
			SetInfinitePhysicalTime();
		}
	}

	/// <summary>
	/// 得到无限体力
	/// </summary>
	public static void GetInfinitePhysicalValue() {
		infinitePhysical = GameInfoManager.GetInstance().GetInfinitePhysicalInfo();
		if(infinitePhysical == 1 && IsGiftOut()) {
			GiftOut();
		}
	}

	/// <summary>
	/// 设置无限体力的时间
	/// </summary>
	public static void SetInfinitePhysicalTime() {
		DateTime time = DateTime.Now;
		string buy_data;
		// The date is stored as year, month and day joined by '|' without padding, which is the
		// form IsGiftOut splits and parses.
		buy_data = time.Year + "|" + time.Month + "|" + time.Day;
		GameInfoManager.GetInstance().SetInfinitePhysicalTime(buy_data);
	}

	/// <summary>
	/// 获取无限体力的购买日期
	/// </summary>
	public static void GetInfinitePhysicalTime() {
		get_gift_time = GameInfoManager.GetInstance().GetInfinitePhysicalTime();
	}

	/// <summary>
	/// 判断是否给予每日礼包
	/// </summary>
	/// <returns><c>true</c>, if gift out was ised, <c>false</c> otherwise.</returns>
	public static bool IsGiftOut() {
		// Refreshes get_gift_time from the save first. The stored value needs three numeric parts
		// separated by '|' for int.Parse to succeed.
		GetInfinitePhysicalTime();
		Debug.Log(get_gift_time);
		DateTime time = DateTime.Now;
		string[] end_time = get_gift_time.Split('|');
		// Compares year, then month, then day, each against its own stored part. The method
		// returns true as soon as any current part is larger than the stored one.
		if(time.Year > int.Parse(end_time[0])) {
			return true;
		} else if(time.Month > int.Parse(end_time[1])) {
			return true;
		} else if(time.Day > int.Parse(end_time[2])) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// 礼包发放
	/// </summary>
	public static void GiftOut() {
		Debug.Log("  -----------屋女执照礼包物品发放---------  ");
		// The integer Random.Range excludes its upper bound, so the gift gives 1 to 4 rings, 1000
		// to 4000 gold, and 2 of an item at index 0 to 3.
		SetRing(UnityEngine.Random.Range(1, 5));
		SetGold(1000 * UnityEngine.Random.Range(1, 5));
		itemdatas[UnityEngine.Random.Range(0, 4)].Add(2);
		// Restamps today's date so IsGiftOut returns false for the rest of the day.
		SetInfinitePhysicalTime();
	}

	/// <summary>
	/// 清理使用过的子弹
	/// </summary>
	/// <returns><c>true</c>, if pool was ised, <c>false</c> otherwise.</returns>
	public static bool DespwanPool() {
		// All six pools must have been assigned by SetPool. The method always returns true.
		bulletPool.DespawnAll();
		goldPool.DespawnAll();
		buffPool.DespawnAll();
		superComboPool.DespawnAll();
		housePool.DespawnAll();
		floatingWindowPool.DespawnAll();
		return true;
	}

	/// <summary>
	/// 减血操作
	/// </summary>
	/// <param name="num"> 血量变化值</param>
	public static void SetPlayerHealth(int num) {
		// Once health reaches 0, neither healing nor damage changes it.
		if(nowHealth > 0) {
			// Positive values heal up to the maximum, e.g. 950 plus 100 becomes 1000 when
			// playerHealth is 1000.
			if(num > 0) {
				nowHealth += num;
				if(nowHealth > playerHealth) {
					nowHealth = playerHealth;
				}
			} else if(!isInvincible && !isJisiDun) {//无敌 || 击杀盾不开启
				if(!isShield) {//是否有防护盾
					if(nowStoneHealth <= 0) {
						nowHealth += num;
					} else if(nowStoneHealth > 0) {//守护石有效
						// The stone takes the whole hit and the excess is not passed on. For
						// example, a stone at 100 hit for -300 drops to -200 while player health
						// stays unchanged.
						nowStoneHealth += num;
					}
				} else {//是否有法力盾
					// While manaShield is above 0 it absorbs the whole hit. The hit that finds it
					// empty only removes the shield and is not applied to health.
					if(manaShield > 0) {
						manaShield += num;
					} else {
						isShield = false;
						ItemManager.instance.DestroyManaShield();
					}
				}
			}
		}
	}

	/// <summary>
	/// 获取当前玩家的血池
	/// </summary>
	/// <returns> 返回血量的百分比值</returns>
	public static float GetPlayerHealth() {
		// Returns a fraction of max health, e.g. 250 of 1000 gives 0.25.
		return nowHealth / playerHealth;
	}

	public static float GetGuardStoneHealth() {
		// Returns a fraction of the stone's max health. The fraction goes below 0 when a hit
		// overshoots the stone's remaining health.
		return nowStoneHealth / guardStoneHealth;
	}

	/// <summary>
	/// 设置玩家分数
	/// </summary>
	public static void SetGameScore(int num) {
		// The multiplier rises by 0.1 for each 100 combo hits and stops at 2.0 from 1000 hits on.
		// For example, combo 250 and num 100 add 120.
		if(comboNum < 100) {
			score += num;
		} else if(comboNum > 99 && comboNum < 200) {
			score += num * 1.1f;
		} else if(comboNum > 199 && comboNum < 300) {
			score += num * 1.2f;
		} else if(comboNum > 299 && comboNum < 400) {
			score += num * 1.3f;
		} else if(comboNum > 399 && comboNum < 500) {
			score += num * 1.4f;
		} else if(comboNum > 499 && comboNum < 600) {
			score += num * 1.5f;
		} else if(comboNum > 599 && comboNum < 700) {
			score += num * 1.6f;
		} else if(comboNum > 699 && comboNum < 800) {
			score += num * 1.7f;
		} else if(comboNum > 799 && comboNum < 900) {
			score += num * 1.8f;
		} else if(comboNum > 899 && comboNum < 1000) {
			score += num * 1.9f;
		} else if(comboNum > 999) {
			score += num * 2.0f;
		}
	}

	/// <summary>
	/// 得到玩家分数
	/// </summary>
	public static int GetGameScore() {
		return (int)score;
	}

	public static int GetBattleGold() {
		return battleGold;
	}

	public static void SetBattleGold(int n) {
		battleGold += n;
	}

	public static int GetGold() {
		return gold;
	}

	/// <summary>
	/// sets the gold
	/// </summary>
	public static bool SetGold(int g) {
		if(gold + g >= 0) {
			gold += g;
			SetGoldInfo();
			return true;
		}
		// The gold total is never allowed below 0. For example, with 500 gold, SetGold(-800) shows
		// a warning, changes nothing and returns false.
		FloatingWindowManager.GetInistance().SpawnWarnning("您的金币不足");
		return false;
	}
	/// <summary>
	/// sets the ring
	/// </summary>
	public static bool SetRing(int r) {
		// Works the same way as SetGold: a ring spend that would go below 0 is refused with a
		// warning.
		if(ring + r >= 0) {
			ring += r;
			SetRingInfo();
			return true;
		}
		FloatingWindowManager.GetInistance().SpawnWarnning("您的魔法戒指不足");
		return false;
	}

	/// <summary>
	/// 得到技能点
	/// </summary>
	/// <returns> 返回技能点</returns>
	public static int GetSkillPoint() {
		return skillPoint;
	}

	/// <summary>
	/// 设置技能点
	/// </summary>
	public static void SetSkillPoint() {
		// Adds one skill point; the count is reset at stage start by Initialization.
		skillPoint++;
	}

	/// <summary>
	/// 设置连击动画
	/// </summary>
	/// <param name="combo"> 动画 对象</param>
	public static void SetComb(Animator combo) {
		// Each hit raises the combo, updates the best combo, restarts the animator's layer 0, and
		// resets the fade timer so GetCombAlpha returns 1 again.
		comboNum++;
		if(comboNum > maxComboNum) {
			maxComboNum = comboNum;
		}
		combo.Play(0);
		comb_Alpha = 0;
	}

	public static bool GetonOffState() { //获取当前是否开启审核
		//all 为整个服生效 convert为切换渠道
		string goff = CountlyManager.GetGameOnOff("all");
		Debug.Log("goff:" + goff);
		// A flag is true only when the fetched value is exactly "1". A null or any other value
		// turns it off. The method always returns true.
		if(goff != null && goff.Equals("1")) {
			on_off = true;
		} else {
			on_off = false;
		}
		string convert_on_off_temp = CountlyManager.GetGameOnOff("convert");
		Debug.Log("convert_on_off_temp:" + convert_on_off_temp);
		if(convert_on_off_temp != null && convert_on_off_temp.Equals("1")) {
			convert_on_off = true;
		} else {
			convert_on_off = false;
		}
		return true;
	}

	/// <summary>
	/// 得到当前连击数
	/// </summary>
	/// <returns> 返回连击数</returns>
	public static int GetComb() {
		return comboNum;
	}

	/// <summary>
	/// 得到最大连击数
	/// </summary>
	public static int GetMaxCombo() {
		return maxComboNum;
	}

	/// <summary>
	/// 获取连击动画时间
	/// </summary>
	/// <returns> 返回动画时间</returns>
	public static float GetCombAlpha() {
		// Must be called once per frame because it advances the timer. For example, 1.5 s after
		// the last hit it returns 0.5. From 3 s on it resets comboNum and returns 0 or less.
		comb_Alpha += RealTime.deltaTime;
		if(comb_Alpha >= _Comb_Time) {
			comboNum = 0;
		}
		return 1 - comb_Alpha / _Comb_Time;
	}

	/// <summary>
	/// 得到关卡进度
	/// </summary>
	/// <returns> 返回进度值</returns>
	public static float GetGameProgress() {
		// Progress stops advancing while time is stopped and once it reaches the maximum. For
		// example, 50 s with a maximum of 200 returns 0.25.
		if(!isTimeStop && progress < maxStateProgress) {
			progress += Time.deltaTime;
		}
		return progress / maxStateProgress;
	}

	public static void HousePassiveForce(HouseType houseType) {
		// All three multipliers are reset to 1 before the chosen house gets its bonus. For
		// example, a skillForce of 0.2 leaves that house at 1.2 and the others at 1.
		housePassiveForce[0] = 1;
		housePassiveForce[1] = 1;
		housePassiveForce[2] = 1;
		housePassiveForce[(int)houseType] += houseAttribute[(int)houseType].skillForce;
	}

	/// <summary>
	/// 道具增加的系数
	/// </summary>
	/// <returns>factor</returns>
	public static int PowerFactor(float before) {
		// Applies a random ±10% spread and truncates to an integer before the item and skill
		// factors multiply in. For example, 200 with a factor of 1.05 gives 210, times 1 times 1.
		float factor = UnityEngine.Random.Range(0.9f, 1.1f);
		return (int)(before * factor) * itemPowerFactor * skillPowerFactor;
	}

	/// <summary>
	/// 英雄特性系数
	/// </summary>
	/// <returns>返回模式的系数</returns>
	public static float HeroModeForce(int heroID) {
		// Caches the factor for the hero's current mode in modeFactor. HeroAttack reads that
		// cache, so this method must run first for the same hero.
		switch(heroMessage[heroID].mode) {
			case AttackMode.DefaultMode:
				modeFactor[heroID] = heroAttribute[heroID].mode1Factor;
				break;
			case AttackMode.ExtendMode1:
				modeFactor[heroID] = heroAttribute[heroID].mode2Factor;
				break;
			case AttackMode.ExtendMode2:
				modeFactor[heroID] = heroAttribute[heroID].mode3Factor;
				break;
		}
		return modeFactor[heroID];
	}

	/// <summary>
	/// 得到当前英雄攻击力值 并 做系数调整
	/// </summary>
	/// <returns> 返回攻击力值</returns>
	public static int HeroAttack(int heroID, int houseID) {
		// Combines base power, the cached mode factor and the house multiplier before the random
		// spread. The houseID parameter hides the static field of the same name.
		_Attack[heroID] = PowerFactor(heroAttribute[heroID].power * modeFactor[heroID] * housePassiveForce[houseID]);
		return _Attack[heroID];
	}

	#endregion
}
