/*
 * Saves game progress and settings as key-value pairs through JsonManager, using one shared
 * instance that is created lazily. Each stage's best score, hit and star values are kept in the
 * StageMap cache and also under keys built by MakeKey. GetAllStageInfo loads that cache, and
 * SetStageInfo updates it and writes it back. GetScoreInfo, GetScoreStarInfo and GetAllScoreInfo
 * read only the cache. Unlock progress lives in LevelUnlocked and StageUnlocked, which move
 * forward one stage at a time and are copied to the store, while the private Make helpers turn
 * role, house, combo, pet and enemy indices into keys for the flag arrays.
 */
using UnityEngine;

public class GameInfoManager
{
    /// <summary>
    /// SetSaveFlag writes this under KeyMagicID, and IsSaved treats the store as set up only when
    /// the stored value equals this constant.
    /// </summary>
    private const int MagicID = 19890604;
    private const string KeyMagicID = "_Magic";
    private const string KeyLevel = "_Level";
    private const string KeyStage = "_Stage";

    /// <summary>
    /// Furthest unlocked level and stage. SetStageUnlock moves forward from these in-memory values,
    /// so GetStageInfo or SetStageInfo(level, stage) must set them first if the advance should
    /// start from saved progress.
    /// </summary>
    private int LevelUnlocked;
    private int StageUnlocked;

    string _HeroSelect;
    int _HouseID;
    int _PetID;
    int gold;
    int ring;
    int heroLV;
    int guardStone;

    float bgmVolume;
    float seVolume;
    int soundMute;

    /// <summary>
    /// Loop counters and key buffers are kept as fields and reused by GetAllStageInfo,
    /// GetAllScoreInfo, SetStageScore and SetDefault. They hold nothing meaningful between calls.
    /// </summary>
    int i, j;

    string keyScore;
    string keyHit;
    string keyStar;

    static GameInfoManager instance;

    /// <summary>
    /// Cache of best results for each level and stage, sized from the ParameterManager counts. Any
    /// level or stage outside those counts makes the indexing methods throw
    /// IndexOutOfRangeException.
    /// </summary>
    StageInfo[,] StageMap = new StageInfo[ParameterManager.LevelCount, ParameterManager.StageCount];

    public GameInfoManager()
    {
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static GameInfoManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameInfoManager();
        }
        return instance;
    }

    /// <summary>
    /// Records a finished stage. The best values for the given level and stage are merged and saved
    /// first. Then, if unlock is true, progress moves one stage past the current
    /// LevelUnlocked/StageUnlocked, not past the level and stage passed in.
    /// </summary>
    public void SetStageInfo(int level, int stage, int score, int hit, int star, bool unlock)
    {
        SetStageScore(level, stage, score, hit, star);
        SetStageUnlock(unlock);
    }

    /// <summary>
    /// Overwrites progress directly, both in memory and in the store, without checking the range.
    /// </summary>
    public void SetStageInfo(int level, int stage)
    {
        LevelUnlocked = level;
        StageUnlocked = stage;
        JsonManager.SetInt(KeyStage, StageUnlocked);
        JsonManager.SetInt(KeyLevel, LevelUnlocked);
    }

    /// <summary>
    /// Reloads progress from the store into the fields before copying it out, so a later
    /// SetStageUnlock moves forward from the saved position.
    /// </summary>
    public void GetStageInfo(ref int level, ref int stage)
    {
        LevelUnlocked = JsonManager.GetInt(KeyLevel);
        StageUnlocked = JsonManager.GetInt(KeyStage);
        level = LevelUnlocked;
        stage = StageUnlocked;
    }

    /// <summary>
    /// Reads the cache only. The values match the store only after GetAllStageInfo has loaded them,
    /// or after SetDefault or SetStageInfo has updated that slot.
    /// </summary>
    public void GetScoreInfo(int level, int stage, ref int score, ref int hit, ref int star)
    {
        score = StageMap[level, stage].MaxScore;
        hit = StageMap[level, stage].MaxHit;
        star = StageMap[level, stage].MaxStar;
    }

    /// <summary>
    /// Refills every cache slot from the store and returns the cache array itself, so any change
    /// the caller makes to it changes this object's state.
    /// </summary>
    public StageInfo[,] GetAllStageInfo()
    {
        for (i = 0; i < ParameterManager.LevelCount; i++)
        {
            for (j = 0; j < ParameterManager.StageCount; j++)
            {
                MakeKey(i, j, ref keyScore, ref keyHit, ref keyStar);
                StageMap[i, j].MaxScore = JsonManager.GetInt(keyScore);
                StageMap[i, j].MaxHit = JsonManager.GetInt(keyHit);
                StageMap[i, j].MaxStar = JsonManager.GetInt(keyStar);
            }
        }
        return StageMap;
    }

    /// <summary>
    /// Adds up MaxScore across the cache without reloading it. For example, two stages with best
    /// scores 120 and 80 give 200.
    /// </summary>
    public int GetAllScoreInfo()
    {
        int allScore = 0;
        for (i = 0; i < ParameterManager.LevelCount; i++)
        {
            for (j = 0; j < ParameterManager.StageCount; j++)
            {
                allScore += StageMap[i, j].MaxScore;
            }
        }
        return allScore;
    }

    public void SetLevelHighScore(int s)
    {
        JsonManager.SetInt("LevelHighScore", s);
    }
    public int GetLevelHighScore()
    {
        return JsonManager.GetInt("LevelHighScore");
    }
    public void SetEndlessHighScore(int s)
    {
        JsonManager.SetInt("EndlessHighScore", s);
    }
    public int GetEndlessHighScore()
    {
        return JsonManager.GetInt("EndlessHighScore");
    }
    /// <summary>
    /// Like GetScoreInfo, this reads only the cached star value.
    /// </summary>
    public int GetScoreStarInfo(int level, int stage)
    {
        return StageMap[level, stage].MaxStar;
    }
    public void SetPlayerName(string n)
    {
        JsonManager.SetString("PlayerName", n);
    }
    public string GetPlayerName()
    {
        return JsonManager.GetString("PlayerName");
    }
    public void SetHelperMangaInfo(int helper, int manga)
    {
        JsonManager.SetInt("Helper", helper);
        JsonManager.SetInt("Manga", manga);		
    }
    public int GetHelperInfo()
    {
        return JsonManager.GetInt("Helper");
    }
    public int GetMangaInfo()
    {
        return JsonManager.GetInt("Manga");
    }

    /// <summary>
    /// Marks one role as owned by writing 1 under "_Role" plus its index. Indices at or above
    /// RoleCount are ignored.
    /// </summary>
    public void SetRoleInfo(int role)
    {
        string keyrole = null;
        if (role >= ParameterManager.RoleCount)
        {
            return;
        }
        MakeRoleKey(string.Empty, role, ref keyrole);
        JsonManager.SetInt(keyrole, 1);
    }
    /// <summary>
    /// Fills role[0] to role[RoleCount-1] with the stored flags, passing 0 as the fallback. The
    /// array needs at least RoleCount elements, or the loop throws.
    /// </summary>
    public void GetRoleInfo(params int[] role)
    {
        int i;
        string keyrole = null;
        for (i = 0; i < ParameterManager.RoleCount; i++)
        {
            MakeRoleKey(string.Empty, i, ref keyrole);
            role[i] = JsonManager.GetInt(keyrole, 0);
        }
    }
    /// <summary>
    /// Works like SetRoleInfo but uses the separate "_RoleUnLock" prefix. For example, index 2
    /// gives "_RoleUnLock2", while SetRoleInfo uses "_Role2".
    /// </summary>
    public void SetRoleUnlcokInfo(int roleUnLock)
    {
        string keyroleUnLock = null;
        if (roleUnLock >= ParameterManager.RoleCount)
        {
            return;
        }
        MakeRoleKey("UnLock", roleUnLock, ref keyroleUnLock);
        JsonManager.SetInt(keyroleUnLock, 1);
    }
    public void GetRoleUnLockInfo(params int[] roleUnLock)
    {
        int i;
        string keyroleUnLock = null;
        for (i = 0; i < ParameterManager.RoleCount; i++)
        {
            MakeRoleKey("UnLock", i, ref keyroleUnLock);
            roleUnLock[i] = JsonManager.GetInt(keyroleUnLock, 0);
        }
    }

    /// <summary>
    /// Stores state under a key made from the mode and the hero id. GetModeInfo turns any non-zero
    /// stored value into true.
    /// </summary>
    public void SetModeInfo(int mode, int state, int heroID)
    {
        string keymode = null;
        MakeModeKey(mode, heroID, ref keymode);
        JsonManager.SetInt(keymode, state);
    }
    public bool GetModeInfo(int mode, int heroID)
    {
        string keymode = null;
        MakeModeKey(mode, heroID, ref keymode);
        return System.Convert.ToBoolean(JsonManager.GetInt(keymode, 0));
    }

    /// <summary>
    /// Marks a house as unlocked. Indices at or above HouseCount are ignored.
    /// </summary>
    public void SetHouseUnlcokInfo(int house)
    {
        string keyhouse = null;
        if (house >= ParameterManager.HouseCount)
        {
            return;
        }
        MakeHouseKey(house, ref keyhouse);
        JsonManager.SetInt(keyhouse, 1);
    }
    /// <summary>
    /// Unlike the role and pet readers, this passes no explicit fallback to GetInt. The array needs
    /// at least HouseCount elements.
    /// </summary>
    public void GetHouseUnlcokInfo(params int[] house)
    {
        int i;
        string keyhouse = null;
        for (i = 0; i < ParameterManager.HouseCount; i++)
        {
            MakeHouseKey(i, ref keyhouse);
            house[i] = JsonManager.GetInt(keyhouse);
        }
    }

    /// <summary>
    /// Marks a super combo as owned. Indices at or above SuperComboCount are ignored, and the
    /// reader below needs an array of at least that length.
    /// </summary>
    public void SetSuperComboInfo(int superCombo)
    {
        string keySuperCombo = null;
        if (superCombo >= ParameterManager.SuperComboCount)
        {
            return;
        }
        MakeSuperComboKey(superCombo, ref keySuperCombo);
        JsonManager.SetInt(keySuperCombo, 1);
    }
    public void GetSuperComboInfo(params int[] superCombo)
    {
        int i;
        string keySuperCombo = null;
        for (i = 0; i < ParameterManager.SuperComboCount; i++)
        {
            MakeSuperComboKey(i, ref keySuperCombo);
            superCombo[i] = JsonManager.GetInt(keySuperCombo);
        }
    }

    public void SetPetInfo(int pet)
    {
        string keypet = null;
        if (pet >= ParameterManager.PetCount)
        {
            return;
        }
        MakePet(pet, ref keypet);
        JsonManager.SetInt(keypet, 1);
    }
    /// <summary>
    /// Copies the stored pet flags, then sets pet[0] to 1 whenever ParameterManager.isGuardStone is
    /// positive. That override appears only in the returned array and is never saved.
    /// </summary>
    public void GetPetInfo(params int[] pet)
    {
        int i;
        string keypet = null;
        for (i = 0; i < ParameterManager.PetCount; i++)
        {
            MakePet(i, ref keypet);
            pet[i] = JsonManager.GetInt(keypet, 0);
        }
        if (ParameterManager.isGuardStone > 0)
        {
            pet[0] = 1;
        }
    }
    /// <summary>
    /// Stores whatever enemyUnlock value is passed, not just 1. The key is built before the range
    /// check, but nothing is written for indices at or above EnemyCount.
    /// </summary>
    public void SetEnemyUnlcokInfo(int enemy, int enemyUnlock)
    {
        string keyenemy = null;    
        MakeEnemyKey(enemy, ref keyenemy);
        if (enemy >= ParameterManager.EnemyCount)
        {
            return;
        }
        JsonManager.SetInt(keyenemy, enemyUnlock);
    }
    public void GetEnemyUnlcokInfo(params int[] enemy)
    {
        int i;
        string keyenemy = null;
        for (i = 0; i < ParameterManager.EnemyCount; i++)
        {
            MakeEnemyKey(i, ref keyenemy);
            enemy[i] = JsonManager.GetInt(keyenemy);
        }
    }
    /// <summary>
    /// Three separate string slots. SetDefault leaves top and bottom empty and fills center.
    /// </summary>
    public void SetHeroSelectInfo(string top, string center,string bottom)
    {
        JsonManager.SetString("top", top);
        JsonManager.SetString("center", center);
        JsonManager.SetString("bottom", bottom);

    }
    /// <summary>
    /// _HeroSelect is reused as a temporary holder, so after the call it keeps only the bottom
    /// value.
    /// </summary>
    public void GetHeroSelectInfo(ref string top, ref string center, ref string bottom)
    {
        _HeroSelect = JsonManager.GetString("top");
        top = _HeroSelect;

        _HeroSelect = JsonManager.GetString("center");
        center = _HeroSelect;

        _HeroSelect = JsonManager.GetString("bottom");
        bottom = _HeroSelect;
    }
    public void SetHouseSelectInfo(int houseID)
    {
        JsonManager.SetInt("houseID", houseID);
    }
    public void GetHouseSelectInfo(ref int houseID)
    {
        _HouseID = JsonManager.GetInt("houseID");
        houseID = _HouseID;
    }
    /// <summary>
    /// Keys are "item" plus the id with no underscore, so id 3 becomes "item3". GetItemNumInfo
    /// reads ids 0 to itemCount-1 into an array that must be at least that long.
    /// </summary>
    public void SetItemNumInfo(int itemID, int itemNum)
    {
        JsonManager.SetInt("item" + itemID, itemNum);
    }
    public void GetItemNumInfo(params int[] item)
    {
        for (int i = 0; i < ParameterManager.itemCount; i++)
        {
            item[i] = JsonManager.GetInt("item" + i.ToString());
        }
    }
    public void SetItemSelectInfo(int id, string itemType)
    {
        JsonManager.SetString("itemType" + id, itemType);
    }
    /// <summary>
    /// The caller's current itemType is passed in as the fallback value for this lookup.
    /// </summary>
    public void GetItemSelectInfo(int id, ref string itemType)
    {
        itemType = JsonManager.GetString("itemType" + id, itemType);
    }
    public void SetSuperComboSelectInfo(int superComboType)
    {
        JsonManager.SetInt("superComboType", superComboType);
    }
    public int GetSuperComboSelectInfo()
    {
        return JsonManager.GetInt("superComboType");
    }
    public void SetPetSelectInfo(int petID)
    {
        JsonManager.SetInt("petID", petID);
    }
    /// <summary>
    /// Falls back to -1, which is the same value SetDefault stores.
    /// </summary>
    public void GetPetSelectInfo(ref int petID)
    {
        _PetID = JsonManager.GetInt("petID", -1);
        petID = _PetID;
    }
    public void SetGoldInfo(int gold)
    {
        JsonManager.SetInt("Gold", gold);
    }
    /// <summary>
    /// The gold and ring readers fall back to 0. The gold and ring fields only keep the last value
    /// read.
    /// </summary>
    public void GetGoldInfo(ref int goldNum)
    {
        gold = JsonManager.GetInt("Gold", 0);
        goldNum = gold;
    }
    public void SetRingInfo(int ring)
    {
        JsonManager.SetInt("Ring", ring);
    }
    public void GetRingInfo(ref int ringNum)
    {
        ring = JsonManager.GetInt("Ring", 0);
        ringNum = ring;
    }
    /// <summary>
    /// Each hero level is stored under key + "Level", so key "A" gives "ALevel", and reading falls
    /// back to 1. GetHeroModeInfo uses key + "Mode" with the same fallback.
    /// </summary>
    public void SetLevelInfo(string key, int lv)
    {
        JsonManager.SetInt(key + "Level", lv);
    }
    public int GetLevelInfo(string key)
    {
        heroLV = JsonManager.GetInt(key + "Level", 1);
        return heroLV;
    }
    public void SetHeroModeInfo(string key, int id)
    {
        JsonManager.SetInt(key + "Mode", id);
    }
    public int GetHeroModeInfo(string key)
    {
        return JsonManager.GetInt(key + "Mode", 1);
    }
    public void SetGuardStoneInfo(int state)
    {
        JsonManager.SetInt("GuardStone", state);
    }
    public int GetGuardStoneInfo()
    {
        guardStone = JsonManager.GetInt("GuardStone");
        return guardStone;
    }
    /// <summary>
    /// Volumes are floats that fall back to 1 when read. Mute is an int flag turned into a bool,
    /// where non-zero means true.
    /// </summary>
    public void SetBGMVolumeInfo(float bgm)
    {
        JsonManager.SetFloat("BGMVolume", bgm);
    }
    public void SetSEVolumeInfo(float se)
    {
        JsonManager.SetFloat("SEVolume", se);
    }
    public void SetSoundMuteInfo(int mute)
    {
        JsonManager.SetInt("SoundMute", mute);
    }
    public float GetBGMVolumeInfo()
    {
        bgmVolume = JsonManager.GetFloat("BGMVolume",1f); 
        return bgmVolume;
    }
    public float GetSEVolumeInfo()
    {
        seVolume = JsonManager.GetFloat("SEVolume", 1f);
        return seVolume;
    }
    public bool GetSoundMuteInfo()
    {
        soundMute = JsonManager.GetInt("SoundMute",0);
        return System.Convert.ToBoolean(soundMute);
    }
    public void SetPhysicalValue(int value)
    {
        JsonManager.SetFloat("PhysicalValue", value);
    }
    /// <summary>
    /// Reads the value with 50 as the fallback.
    /// </summary>
    public int GetPhysicalValue()
    {
        return JsonManager.GetInt("PhysicalValue", 50);
    }
    public void SetInfinitePhysicalInfo(int isBuy)
    {
        JsonManager.SetInt("infinitePhysical", isBuy);
    }
    public int GetInfinitePhysicalInfo()
    {
        return JsonManager.GetInt("infinitePhysical", 0);
    }
    /// <summary>
    /// Stores the caller's string as it is. Nothing here parses it or checks its format.
    /// </summary>
    public void SetInfinitePhysicalTime(string getTime)
    {
        JsonManager.SetString("get_gift_time", getTime);
    }
    public string GetInfinitePhysicalTime()
    {
        return JsonManager.GetString("get_gift_time");
    }

    /// <summary>
    /// Resets every saved value to its starting state and clears the stage cache. The counters here
    /// are locals, but the score key buffers are the shared fields.
    /// </summary>
    public void SetDefault()
    {
        int i, j;
        string key = null;

        // Zeroes each cache slot together with its three stored keys, so the cache and the store
        // agree afterwards.
        for (i = 0; i < ParameterManager.LevelCount; i++)
        {
            for (j = 0; j < ParameterManager.StageCount; j++)
            {
                StageMap[i, j].MaxScore = 0;
                StageMap[i, j].MaxHit = 0;
                StageMap[i, j].MaxStar = 0;
                MakeKey(i, j, ref keyScore, ref keyHit, ref keyStar);
                JsonManager.SetInt(keyScore, 0);
                JsonManager.SetInt(keyHit, 0);
                JsonManager.SetInt(keyStar, 0);
            }
        }
        SetHelperMangaInfo(0, 0);

        // Role 0 starts owned and every other role starts not owned. All "_RoleUnLock" flags start
        // at 0.
        MakeRoleKey(string.Empty, 0, ref key);
        JsonManager.SetInt(key, 1);
            MakeRoleKey("UnLock", 0, ref key);
            JsonManager.SetInt(key, 0);
        for (i = 1; i < ParameterManager.RoleCount; i++)
        {
            MakeRoleKey(string.Empty, i, ref key);
            JsonManager.SetInt(key, 0);
                MakeRoleKey("UnLock", i, ref key);
                JsonManager.SetInt(key, 0);
        }

        // Resets only modes 1 and 2, using each role index as the hero id.
        for (i = 0; i < ParameterManager.RoleCount; i++)
        {
            MakeModeKey(1, i, ref key);
            JsonManager.SetInt(key, 0);
            MakeModeKey(2, i, ref key);
            JsonManager.SetInt(key, 0);
        }

        // House 0 starts unlocked and the others start locked, matching the role defaults.
        MakeHouseKey(0, ref key);
        JsonManager.SetInt(key, 1);
            for (i = 1; i < ParameterManager.HouseCount; i++)
            {
                MakeHouseKey(i, ref key);
                JsonManager.SetInt(key, 0);
            }

        for (i = 0; i < ParameterManager.SuperComboCount; i++)
        {
            MakeSuperComboKey(i, ref key);
            JsonManager.SetInt(key, 0);
        }

        for (i=0; i < ParameterManager.PetCount; i++)
        {
            MakePet(i, ref key);
            JsonManager.SetInt(key, 0);
        }


            for (i = 0; i < ParameterManager.EnemyCount; i++)
            {
                MakeEnemyKey(i, ref key);
                JsonManager.SetInt(key, 0);
            }
        
        // Progress goes back to level 0, stage 0, both in memory and in the store.
        LevelUnlocked = 0;
        StageUnlocked = 0;
        JsonManager.SetInt(KeyStage, StageUnlocked);
        JsonManager.SetInt(KeyLevel, LevelUnlocked);
        SetPlayerName(string.Empty);
        SetLevelHighScore(0);
        SetEndlessHighScore(0);

        // The center slot gets a fixed default name, and top and bottom are left empty.
        SetHeroSelectInfo(string.Empty, "Huoqiangshou", string.Empty);
        SetHouseSelectInfo(0);
        SetPetSelectInfo(-1);

            for (i = 0; i < ParameterManager.itemCount; i++)
            {
                SetItemNumInfo(i, 0);
            }
            SetSuperComboSelectInfo(0);
            for (i = 0; i < ParameterManager.EnemyCount; i++)
            {
                SetEnemyUnlcokInfo(i, 0);
            }
        SetItemSelectInfo(1, "Health");
        SetItemSelectInfo(2, "Power");
        SetGoldInfo(0);
        SetRingInfo(0);
        SetGuardStoneInfo(0);
        SetBGMVolumeInfo(1f);
        SetSEVolumeInfo(1f);
        SetSoundMuteInfo(0);
        // The save flag is written after nearly all the defaults, so IsSaved reports true only
        // once they are in the store. SetInfinitePhysicalInfo is written after it.
        SetSaveFlag();
        SetInfinitePhysicalInfo(0);
    }
    /// <summary>
    /// Passes the call on to JsonManager.DeleteAll. StageMap and the unlock fields keep their
    /// in-memory values.
    /// </summary>
    public void DeleteAll()
    {
        JsonManager.DeleteAll();
    }

    /// <summary>
    /// Returns true only when the flag key exists and holds MagicID. A missing key or any other
    /// value gives false.
    /// </summary>
    private bool IsSaved()
    {
        if (JsonManager.HasKey(KeyMagicID))
        {
            int ID = JsonManager.GetInt(KeyMagicID);
            if (ID == MagicID)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    private void SetSaveFlag()
    {
        JsonManager.SetInt(KeyMagicID, MagicID);
    }

    /// <summary>
    /// Moves progress forward one stage when unlock is set. With a StageCount of 5, level 0 stage 4
    /// becomes level 1 stage 0. On the last level the old pair is restored, so progress stops at
    /// the final stage. Both values are written back only when unlock is true.
    /// </summary>
    private void SetStageUnlock(bool unlock)
    {
        int levelMemory = LevelUnlocked;
        int stageMemory = StageUnlocked;
        if (unlock)
        {
            StageUnlocked++;
            if (StageUnlocked >= ParameterManager.StageCount)
            {
                LevelUnlocked++;
                if (LevelUnlocked >= ParameterManager.LevelCount)
                {
                    LevelUnlocked = levelMemory;
                    StageUnlocked = stageMemory;
                }
                else
                {
                    StageUnlocked = 0;
                }
            }
            JsonManager.SetInt(KeyLevel, LevelUnlocked);
            JsonManager.SetInt(KeyStage, StageUnlocked);
        }
    }

    /// <summary>
    /// Keeps each maximum separately. For example, stored 100/5/2 with new values 80/7/1 becomes
    /// 100/7/2. All three values are written back even when none changed.
    /// </summary>
    private void SetStageScore(int level, int stage, int score, int hit, int star)
    {
        if (score > StageMap[level, stage].MaxScore) StageMap[level, stage].MaxScore = score;
        if (hit > StageMap[level, stage].MaxHit) StageMap[level, stage].MaxHit = hit;
        if (star > StageMap[level, stage].MaxStar) StageMap[level, stage].MaxStar = star;
        MakeKey(level, stage, ref keyScore, ref keyHit, ref keyStar);
        JsonManager.SetInt(keyScore, StageMap[level, stage].MaxScore);
        JsonManager.SetInt(keyHit, StageMap[level, stage].MaxHit);
        JsonManager.SetInt(keyStar, StageMap[level, stage].MaxStar);
    }

    /// <summary>
    /// Level 2, stage 3 gives "_ScoreL2S3", "_HitL2S3" and "_StarL2S3".
    /// </summary>
    private void MakeKey(int level, int stage, ref string keyscore, ref string keyhit, ref string keyStar)
    {
        keyscore = "_ScoreL" + level.ToString() + "S" + stage.ToString();
        keyhit = "_HitL" + level.ToString() + "S" + stage.ToString(); 
        keyStar = "_StarL" + level.ToString() + "S" + stage.ToString(); 
    }
    /// <summary>
    /// The unlock text goes between the prefix and the index. ("", 2) gives "_Role2" and ("UnLock",
    /// 2) gives "_RoleUnLock2".
    /// </summary>
    private void MakeRoleKey(string unlock, int role, ref string keyrole)
    {
        keyrole = "_Role" + unlock + role.ToString();
    }
    /// <summary>
    /// The digits are joined with no separator, so mode 1 with hero 3 gives "_Mode13".
    /// </summary>
    private void MakeModeKey(int mode, int heroID, ref string keymode)
    {
        keymode = "_Mode" + mode.ToString() + heroID.ToString();
    }
    /// <summary>
    /// House, combo, pet and enemy keys are a fixed prefix followed by the index, such as "_House0"
    /// or "_Pet2".
    /// </summary>
    private void MakeHouseKey(int house, ref string keyhouse)
    {
        keyhouse = "_House" + house;
    }
    private void MakeSuperComboKey(int superCombo, ref string keySuperCombo)
    {
        keySuperCombo = "_SuperCombo" + superCombo;
    }
    private void MakePet(int pet, ref string keypet)
    {
        keypet = "_Pet" + pet;
    }
    private void MakeEnemyKey(int enemy, ref string keyenemy)
    {
        keyenemy = "_Enemy" + enemy;
    }
}
