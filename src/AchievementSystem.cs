/*
 * Tracks progress toward achievements held in three fixed tables (level, hero and enemy) and
 * stores it through JsonManager. Each table has two parallel arrays: one holds progress values and
 * the other holds 0/1 unlocked flags, both indexed like the table's entries. Gameplay code raises
 * progress through the set*Value methods. SaveScoreValue then writes everything out and unlocks
 * any entry whose progress has reached its Condition, showing a floating notice and raising the
 * shared newAchievement flag. loadValue must run first to fill the arrays; when the stored marker
 * is absent or different, it resets everything to zero and saves that instead.
 */
using LitJson;

public class AchievementSystem {

	/// <summary>
	/// Marker written by setSaveFlag and compared in isSaved; a stored value that differs from it
	/// makes loadValue discard stored progress and reset.
	/// </summary>
	static int MagicID = 19411207;
	static string KeyMagicID = "_MagicScore";

	/// <summary>
	/// Holds 0 or 1: SaveScoreValue sets it to 1 whenever it unlocks an entry, and NewAchievement
	/// sets it back to 0, with the same value mirrored in storage under "newAchievement".
	/// </summary>
	public static int newAchievement = 0;

    /// <summary>
    /// Each entry's position here is its index in levelValue and levelGet and in the stored keys
    /// (LevelScore0, LevelGet0, ...), so inserting or reordering entries shifts which saved
    /// progress belongs to which achievement.
    /// </summary>
    public static ScoreSheet[] levelScoreSheet = new ScoreSheet[]{
        new ScoreSheet(1,ScoreAward.Hero,1,"首战告捷","首次通过1-1"),
        new ScoreSheet(1,ScoreAward.Gold,200,"征服1-1","3星评价通关1-1"),
        new ScoreSheet(1,ScoreAward.Gold,200,"征服1-2","3星评价通关1-2"),
        new ScoreSheet(1,ScoreAward.Gold,200,"征服1-3","3星评价通关1-3"),
        new ScoreSheet(1,ScoreAward.Hero,2,"征服1-4","3星评价通关1-4"), 
        new ScoreSheet(1,ScoreAward.Gold,400,"征服1-5","3星评价通关1-5"),
        new ScoreSheet(1,ScoreAward.Gold,400,"征服1-6","3星评价通关1-6"),
        new ScoreSheet(1,ScoreAward.Gold,600,"征服1-7","3星评价通关1-7"),
        new ScoreSheet(1,ScoreAward.Gold,600,"征服1-8","3星评价通关1-8"),
        new ScoreSheet(1,ScoreAward.Gold,600,"征服1-9","3星评价通关1-9"),
        new ScoreSheet(1,ScoreAward.Gold,800,"征服1-10","3星评价通关1-10"),
        new ScoreSheet(1,ScoreAward.Gold,800,"征服1-11","3星评价通关1-11"),
        new ScoreSheet(1,ScoreAward.Gold,800,"征服1-12","3星评价通关1-12"),
        new ScoreSheet(1,ScoreAward.Gold,1000,"征服2-1","3星评价通关2-1"),
        new ScoreSheet(1,ScoreAward.Gold,1000,"征服2-2","3星评价通关2-2"),
        new ScoreSheet(1,ScoreAward.Gold,1000,"征服2-3","3星评价通关2-3"),
        new ScoreSheet(1,ScoreAward.Gold,1200,"征服2-4","3星评价通关2-4"),
        new ScoreSheet(1,ScoreAward.Gold,1200,"征服2-5","3星评价通关2-5"),
        new ScoreSheet(1,ScoreAward.Gold,1200,"征服2-6","3星评价通关2-6"),
        new ScoreSheet(1,ScoreAward.Gold,1400,"征服2-7","3星评价通关2-7"),
        new ScoreSheet(1,ScoreAward.Gold,1400,"征服2-8","3星评价通关2-8"),
        new ScoreSheet(1,ScoreAward.Gold,1400,"征服2-9","3星评价通关2-9"),
        new ScoreSheet(1,ScoreAward.Gold,1600,"征服2-10","3星评价通关2-10"),
        new ScoreSheet(1,ScoreAward.Gold,1600,"征服2-11","3星评价通关2-11"),
        new ScoreSheet(1,ScoreAward.Gold,1600,"征服2-12","3星评价通关2-12"),
        new ScoreSheet(1,ScoreAward.Gold,1800,"征服3-1","3星评价通关3-1"),
        new ScoreSheet(1,ScoreAward.Gold,1800,"征服3-2","3星评价通关3-2"),
        new ScoreSheet(1,ScoreAward.Gold,1800,"征服3-3","3星评价通关3-3"),
        new ScoreSheet(1,ScoreAward.Gold,2000,"征服3-4","3星评价通关3-4"),
        new ScoreSheet(1,ScoreAward.Gold,2000,"征服3-5","3星评价通关3-5"),
        new ScoreSheet(1,ScoreAward.Gold,2000,"征服3-6","3星评价通关3-6"),
        new ScoreSheet(1,ScoreAward.Gold,2500,"征服3-7","3星评价通关3-7"),
        new ScoreSheet(1,ScoreAward.Gold,2500,"征服3-8","3星评价通关3-8"),
        new ScoreSheet(1,ScoreAward.Gold,2500,"征服3-9","3星评价通关3-9"),
        new ScoreSheet(1,ScoreAward.Gold,3000,"征服3-10","3星评价通关3-10"),
        new ScoreSheet(1,ScoreAward.Gold,4000,"征服3-11","3星评价通关3-11"),
        new ScoreSheet(1,ScoreAward.Gold,5000,"征服3-12","3星评价通关3-12"),
        new ScoreSheet(1,ScoreAward.Gold,5000,"丛林王者","3星评价通关全第一章"),
        new ScoreSheet(1,ScoreAward.Gold,10000,"荒野勇士","3星评价通关全第二章"),
        new ScoreSheet(1,ScoreAward.Hero,6,"屠龙勇者","3星评价通关全第三章"),
        new ScoreSheet(1,ScoreAward.Hero,3,"有猫要下岗了","在未受到九命猫攻击伤害的情况下通关1-6"),
        new ScoreSheet(1,ScoreAward.House,2,"金牌消防队","5秒内点击灭掉火精灵在房屋上放的火"),
        new ScoreSheet(3,ScoreAward.LifeWater,5,"一点也不疼","在一场战斗中被石巨人的投石攻击命中3次以上的情况下通关"),
        new ScoreSheet(1,ScoreAward.Hero,5,"别开枪自己人","在不破坏炮台的情况下击败兽人要塞"),
        new ScoreSheet(1,ScoreAward.Wudi,5,"说不定是好吃的","在不打爆火龙果的情况下击败黑炎龙"),
		new ScoreSheet(1,ScoreAward.House,1,"这是战略撤退","在20秒内消灭秃鹫指挥官"),

        new ScoreSheet(1,ScoreAward.SuperCombo,0,"不过是块石头","在未受到石巨人攻击伤害的情况下通关1-12"),
        new ScoreSheet(1,ScoreAward.SuperCombo,1,"区区山寨货","在未被炮弹和激光击中的情况下通关2-12"),
        new ScoreSheet(1,ScoreAward.SuperCombo,2,"小小龙儿","在未受到火球及火龙果伤害的情况下通关3-12")
    };

    /// <summary>
    /// Indexed in step with heroValue and heroGet, and stored under HeroScore{i} and HeroGet{i}.
    /// </summary>
    public static ScoreSheet[] heroScoreSheet = new ScoreSheet[]{
		new ScoreSheet(50,ScoreAward.AttackMode3,0,"火枪女王","使用魔弹射手贝尔莉亚通关50次"),
        new ScoreSheet(25,ScoreAward.AttackMode2,1,"不差钱","使用冒失的炼金师悠悠通关25次"),
        new ScoreSheet(25,ScoreAward.AttackMode2,2,"哔哔哔哔哔","使用天才魔法师利兹贝尔通关25次"),
        new ScoreSheet(25,ScoreAward.AttackMode2,3,"眼花了吧","使用精灵弓手艾琳通关25次"),
        new ScoreSheet(25,ScoreAward.AttackMode2,4,"有人挂机","使用人偶公主安通关25次"),
        new ScoreSheet(25,ScoreAward.AttackMode2,5,"可爱的小动物","使用使魔召唤师莉莉丝通关25次"),
        new ScoreSheet(25,ScoreAward.AttackMode2,6,"送你回老家","使用遗忘的歌姬菲尔通关25次"),

		new ScoreSheet(1,ScoreAward.Gold,10000,"三小强的战斗","使用火枪手、炼金师、魔法师的组合完成1-12关卡1次"),
        new ScoreSheet(100,ScoreAward.Gold,2000,"好讨厌的感觉","使用愤怒的茄子技能打飞100只怪物"),
        new ScoreSheet(100,ScoreAward.Gold,2000,"火龙炒蛋","使用防空战斗鸡击中100次小火龙"),
        new ScoreSheet(100000,ScoreAward.LifeWater,10,"亩产一千八","使用快速生长回复累计100000点生命"),

		new ScoreSheet(1,ScoreAward.AttackMode2,0,"这里我顶着","在只使用火枪手一人的情况下通关1-4"),
        new ScoreSheet(1000,ScoreAward.AttackMode3,1,"站得远≠安全","使用炼金师炸死1000只兽人弓手"),
        new ScoreSheet(10,ScoreAward.Hero,4,"高地优势","使用魔法师消灭10只巨盾狼人"),
        new ScoreSheet(50,ScoreAward.AttackMode3,3,"暗箭难防","使用精灵弓手艾琳消灭50只盾牌兵"),
        new ScoreSheet(1000,ScoreAward.AttackMode3,4,"赤红风暴","使用“zero”消灭1000只怪物"),
		new ScoreSheet(1200,ScoreAward.AttackMode3,5,"异界旅游","使用湮灭黑洞消灭1200只怪物"),
        new ScoreSheet(450,ScoreAward.AttackMode3,6,"慢走不送","使用忘却的旋律让450只怪物回家"),

		new ScoreSheet(20,ScoreAward.Gold,1000,"地面封锁","将精灵弓手放置在1号位的情况下通关20次"),
        new ScoreSheet(500,ScoreAward.AttackMode3,2,"我“照”着你","使用魔法光束对同一目标造成500点以上的伤害"),
        new ScoreSheet(5,ScoreAward.Gold,1000,"飞翔的女武神","用长枪人偶一次冲锋消灭5只怪物"),

    };

    /// <summary>
    /// Indexed in step with enemyValue and enemyGet, and stored under EnemyScore{i} and
    /// EnemyGet{i}.
    /// </summary>
    public static ScoreSheet[] enemyScoreSheet = new ScoreSheet[]{
        new ScoreSheet(50,ScoreAward.AttackWater,5,"留下买路财","累计消灭50只宝箱乌鸦"),
        new ScoreSheet(50,ScoreAward.CDWater,5,"快去追乌龟吧","累计消灭50只宝箱兔子"),
        new ScoreSheet(1000,ScoreAward.Gold,2000,"请勿射击","累计消灭1000只兽人弓箭手"),
        new ScoreSheet(1000,ScoreAward.Gold,1000,"尘归尘土归土","累计消灭1000只骷髅兵"),
        new ScoreSheet(1000,ScoreAward.Gold,1000,"清净的天空","累计消灭小恶魔1000只"),
        new ScoreSheet(100,ScoreAward.Gold,6000,"殴打小朋友","累计消灭100只小火龙"),
        new ScoreSheet(1000,ScoreAward.Gold,2000,"倒霉的兵种","累计消灭1000只兽人卫兵"),
		new ScoreSheet(50,ScoreAward.Gold,2500,"违章车辆","累计消灭50只兽人投石车"),
        new ScoreSheet(50,ScoreAward.Gold,2000,"坚不可摧","累计消灭50只盾牌兵"),
        new ScoreSheet(1000,ScoreAward.Gold,2000,"爱护鸟类","累计消灭1000只兽人狮鹫骑士"),
        new ScoreSheet(1000,ScoreAward.Gold,3500,"清净的天空","累计消灭1000只投弹蝙蝠"),
        new ScoreSheet(50,ScoreAward.Gold,5000,"超生罚款","累计消灭50只蝙蝠王"),
        new ScoreSheet(50,ScoreAward.Gold,6500,"禁止飞行","累计消灭50只飞空艇"),
        new ScoreSheet(50,ScoreAward.Gold,2000,"乱砍乱伐","累计消灭50只老树精"),
		new ScoreSheet(60,ScoreAward.Gold,2000,"何苦为难炮灰","累计消灭60只秃鹫小弟"),
		new ScoreSheet(150,ScoreAward.Gold,3000,"高度戒备","累计消灭150只火箭兽人"),
		new ScoreSheet(10,ScoreAward.LifeWater,5,"视金钱如粪土","消灭10只还未挖出宝物的挖矿兽人"),
		new ScoreSheet(10,ScoreAward.AttackWater,5,"见者有份","消灭10只挖出宝物的挖矿兽人"),
        new ScoreSheet(10,ScoreAward.Gold,5000,"保护文物古迹","累计消灭10只石巨人"),
        new ScoreSheet(10,ScoreAward.Gold,10000,"拆除违章建筑","累计消灭10只兽人要塞"),
        new ScoreSheet(10,ScoreAward.Gold,20000,"打击黑恶势力","累计消灭10只黑炎龙"),
		new ScoreSheet(1000,ScoreAward.Gold,2000,"电闪雷鸣","使用闪电风暴消灭1000只怪物"),
		
		new ScoreSheet(2000,ScoreAward.Gold,2000,"尝尝这个","单次对单体怪物造成伤害超过2000"),
		new ScoreSheet(4000,ScoreAward.Gold,5000,"吓死你们","单次对单体怪物造成伤害超过4000"),
		new ScoreSheet(150,ScoreAward.Gold,5000,"冷静一下","使150只怪物进入冰冻状态"),
		new ScoreSheet(100,ScoreAward.Gold,5000,"注意高空抛物","使用炼金师的攻击命中石巨人的石头100次"),
    };

	/// <summary>
	/// Static field initializers run in textual order, so these arrays must stay below the three
	/// tables; moved above them, the Length reads would hit a null table while the type
	/// initializes.
	/// </summary>
	public static int[] levelValue = new int[AchievementSystem.levelScoreSheet.Length];
	public static int[] heroValue = new int[AchievementSystem.heroScoreSheet.Length];
	public static int[] enemyValue = new int[AchievementSystem.enemyScoreSheet.Length];

	/// <summary>
	/// Unlocked flags: 0 while the entry is still open, 1 once SaveScoreValue has granted it.
	/// </summary>
	public static int[] levelGet = new int[AchievementSystem.levelScoreSheet.Length];
	public static int[] heroGet = new int[AchievementSystem.heroScoreSheet.Length];
	public static int[] enemyGet = new int[AchievementSystem.enemyScoreSheet.Length];

	/// <summary>
	/// Keeps the highest value seen and ignores new values once the entry is unlocked. With
	/// levelValue[i] at 5, passing 3 leaves 5 and passing 8 stores 8, so callers pass a running
	/// total, not an increment. Nothing is stored until SaveScoreValue runs.
	/// </summary>
	public static void setLevelValue(int index, int val){
		if(val > levelValue[index] && levelGet[index] == 0){
			levelValue[index] = val;
		}
	}

	/// <summary>
	/// Same high-water rule as setLevelValue, for the hero table.
	/// </summary>
	public static void setHeroValue(int index, int val){
		if(val > heroValue[index] && heroGet[index] == 0){
			heroValue[index] = val;
		}
	}

	/// <summary>
	/// Same high-water rule as setLevelValue, for the enemy table.
	/// </summary>
	public static void setEnemyValue(int index, int val){
		if(val > enemyValue[index] && enemyGet[index] == 0){
			enemyValue[index] = val;
		}
	}
	
	/// <summary>
	/// The save marker is written only after all three tables, so loadValue reads the stored keys
	/// only once a full save has gone through.
	/// </summary>
	public static void SaveScoreValue(){
		ScoreValue("Level", levelScoreSheet, levelValue, levelGet);
		ScoreValue("Hero", heroScoreSheet, heroValue, heroGet);
		ScoreValue("Enemy", enemyScoreSheet, enemyValue, enemyGet);
		setSaveFlag();
	}
	
	/// <summary>
	/// Stores every progress value. For each entry that has reached its Condition and is still
	/// open, it shows the floating notice, marks the entry unlocked in memory and in storage, and
	/// raises newAchievement. An entry is granted only once, because get[i] becomes 1 here and
	/// set*Value then stops raising it. Example: with Condition 50, progress 50 unlocks while
	/// progress 49 just stores 49.
	/// </summary>
	public static void ScoreValue(string str, ScoreSheet[] sheet, int[] value, int[] get){
		string key = string.Empty;
		for(int i = 0; i < sheet.Length; i++){
			makeValueKey(str, i, ref key);
			int progress = value[i];
			JsonManager.SetInt(key, progress);
			if(progress >= sheet[i].Condition && get[i] == 0){
				FloatingWindowManager.GetInistance().SpawnAccomplish(sheet[i].Name, sheet[i].Text);
				newAchievement = 1;
				UnityEngine.Debug.Log(sheet[i].Name);
				get[i] = 1;
				// Reuses key for the unlocked flag; the next iteration rebuilds the value key
				// before using it.
				makeGetKey(str, i, ref key);
				JsonManager.SetInt(key, get[i]);
				JsonManager.SetInt("newAchievement", 1);
			}
		}
	}
	
	/// <summary>
	/// Writes progress and flags exactly as given, with no unlock check and no notice. The loop
	/// runs over value.Length, so get must be at least as long.
	/// </summary>
	public static void ScoreValue(string str, int[] value, int[] get){
		string key = string.Empty;
		for(int i = 0; i < value.Length; i++){
			makeValueKey(str, i, ref key);
			JsonManager.SetInt(key, value[i]);
			makeGetKey(str, i, ref key);
			JsonManager.SetInt(key, get[i]);
		}
	}
	
	/// <summary>
	/// Writes only the unlocked flags of all three tables, leaving progress and the save marker as
	/// they are.
	/// </summary>
	public static void SaveGetValue(){
		string key = string.Empty;
		for(int i = 0; i < levelScoreSheet.Length; i++){
			makeGetKey("Level", i, ref key);
			JsonManager.SetInt(key, levelGet[i]);
		}
		
		for(int i = 0; i < heroScoreSheet.Length; i++){
			makeGetKey("Hero", i, ref key);
			JsonManager.SetInt(key, heroGet[i]);
		}
		
		for(int i = 0; i < enemyScoreSheet.Length; i++){
			makeGetKey("Enemy", i, ref key);
			JsonManager.SetInt(key, enemyGet[i]);
		}
	}
	
	/// <summary>
	/// Fills all six arrays from storage, or resets them through setDefault when isSaved fails.
	/// Must run before set*Value or SaveScoreValue, or those would compare against and then store
	/// the initial zeros instead of saved progress.
	/// </summary>
	public static void loadValue(){
		string key = string.Empty;
		if(!isSaved()){
			 setDefault();
		}else{
			for(int i = 0; i < levelScoreSheet.Length; i++){
				makeValueKey("Level", i, ref key);
				levelValue[i] = JsonManager.GetInt(key);
				
				makeGetKey("Level", i, ref key);
				levelGet[i] = JsonManager.GetInt(key);
			}
			
			for(int i = 0; i < heroScoreSheet.Length; i++){
				makeValueKey("Hero", i, ref key);
				heroValue[i] = JsonManager.GetInt(key);

				makeGetKey("Hero", i, ref key);
				heroGet[i] = JsonManager.GetInt(key);
			}
			
			for(int i = 0; i < enemyScoreSheet.Length; i++){
				makeValueKey("Enemy", i, ref key);
				enemyValue[i] = JsonManager.GetInt(key);

				makeGetKey("Enemy", i, ref key);
				enemyGet[i] = JsonManager.GetInt(key);
			}
			// Restored only on this branch; setDefault stores 0 but leaves the field as it was.
			newAchievement = JsonManager.GetInt("newAchievement");
		}
	}

	/// <summary>
	/// Clears the new-achievement flag both in memory and in storage.
	/// </summary>
	public static void NewAchievement(){
		AchievementSystem.newAchievement = 0;
		JsonManager.SetInt("newAchievement", 0);
	}
	
	/// <summary>
	/// Counts all entries of the three tables, unlocked or not.
	/// </summary>
	public static int getItemCount(){
		return  levelScoreSheet.Length + heroScoreSheet.Length + enemyScoreSheet.Length;
	}

	/// <summary>
	/// Zeroes every progress value and flag, then saves all tables. The SaveScoreValue call also
	/// writes the save marker, so the next loadValue reads these zeros back from storage.
	/// </summary>
	public static void setDefault(){
		for(int i = 0; i < levelScoreSheet.Length; i++){
			levelValue[i] = 0;
			levelGet[i] = 0;
		}
		
		for(int i = 0; i < heroScoreSheet.Length; i++){
			heroValue[i] = 0;
			heroGet[i] = 0;
		}
		
		for(int i = 0; i < enemyScoreSheet.Length; i++){
			enemyValue[i] = 0;
			enemyGet[i] = 0;
		}

		JsonManager.SetInt("newAchievement", 0);
		SaveScoreValue();
		SaveGetValue();
	}

	/// <summary>
	/// True only when the marker key exists and holds exactly MagicID.
	/// </summary>
	static bool isSaved(){
		if(JsonManager.HasKey(KeyMagicID)){
			int magicId = JsonManager.GetInt(KeyMagicID);
			if(magicId == MagicID){
				return true;
			}else{
				return false;
			}
		}else{
			return false;
		}
	}
	
	static void setSaveFlag(){
		JsonManager.SetInt(KeyMagicID, MagicID);
	}

	/// <summary>
	/// Builds keys such as "HeroScore3" for name "Hero" and index 3; makeGetKey gives "HeroGet3"
	/// for the same input.
	/// </summary>
	static void makeValueKey(string name, int index, ref string key){
		key = name + "Score" + index.ToString();
	}
	static void makeGetKey(string name, int index, ref string key){
		key = name + "Get" + index.ToString();
	}
}
