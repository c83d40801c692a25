using UnityEngine;

/// <summary>
/// 战斗中的成就计数：把战斗里发生的事件记到 AchievementSystem 的进度数组里，
/// 进度有变化时立即调用 AchievementSystem.SaveScoreValue 存档（达成的成就当场弹出提示）。
/// </summary>
public class AchievementController {

	//实例
	private static AchievementController instance;

	/// <summary>
	/// 本场战斗中房屋没有受到特定攻击（九命猫、石巨人投石、要塞炮弹和激光、黑炎龙火球和火龙果）的伤害。
	/// ValueInit 置为 true，受到这些攻击时由攻击方置为 false。
	/// </summary>
	public static bool noHurt = true;

	/// <summary>
	/// 本场战斗中的其他成就记录，下标与 SetEnemyOther 的 index 相同：
	/// 0 冰冻次数，1 扑灭火精灵的火，2 被石巨人投石命中次数，3 要塞炮台完好(1)/被破坏(0)，
	/// 4 火龙果完好(1)/被打爆(0)，5 消灭秃鹫指挥官，6 炼金师命中石头次数
	/// </summary>
	private int[] enemyOther = new int[7];

	//本场战斗中魔法光束造成的累计伤害
	private int monvAttack;

	//本场战斗开始的时间
	private float startTime;

	//英雄击杀成就在 heroScoreSheet 中的起始下标（heroID 1~6 对应 12~17）
	private const int heroKillIndex = 11;
	//房屋技能成就在 heroScoreSheet 中的起始下标（茄子、战斗鸡、快速生长 对应 8~10）
	private const int houseSkillIndex = 8;
	//闪电风暴的击杀（heroKillID 为 -1）
	private const int shandianIndex = 21;

	public static AchievementController GetInistance() {
		if (instance == null) {
			instance = new AchievementController();
		}
		return instance;
	}

	/// <summary>
	/// 战斗开始时重置本场战斗的记录，累计的进度保存在 AchievementSystem 中不受影响
	/// </summary>
	public void ValueInit() {
		noHurt = true;
		monvAttack = 0;
		startTime = Time.time;
		for (int i = 0; i < enemyOther.Length; i++) {
			enemyOther[i] = 0;
		}
		// 炮台和火龙果默认完好，被破坏时才置 0
		enemyOther[3] = 1;
		enemyOther[4] = 1;
	}

	/// <summary>
	/// 怪物被消灭，enemyIndex 为 enemyScoreSheet 中的下标（0 宝箱乌鸦 …… 20 黑炎龙）
	/// </summary>
	public void SetEnemyKillNum(int enemyIndex) {
		if (enemyIndex < 0 || enemyIndex >= AchievementSystem.enemyValue.Length) {
			return;
		}
		bool change = AddEnemyValue(enemyIndex, 1);

		switch (enemyIndex) {
		//石巨人
		case 18:
			// 一场战斗中被投石命中3次以上
			change |= SetLevel(42, enemyOther[2]);
			// 1-12 未受到石巨人攻击伤害
			if (noHurt && IsStage(0, 11)) {
				change |= SetLevel(46, 1);
			}
			break;
		//兽人要塞
		case 19:
			// 不破坏炮台击败兽人要塞
			if (enemyOther[3] == 1) {
				change |= SetLevel(43, 1);
			}
			// 2-12 未被炮弹和激光击中
			if (noHurt && IsStage(1, 11)) {
				change |= SetLevel(47, 1);
			}
			break;
		//黑炎龙
		case 20:
			// 不打爆火龙果击败黑炎龙
			if (enemyOther[4] == 1) {
				change |= SetLevel(44, 1);
			}
			// 3-12 未受到火球及火龙果伤害
			if (noHurt && IsStage(2, 11)) {
				change |= SetLevel(48, 1);
			}
			break;
		}

		Save(change);
	}

	/// <summary>
	/// 英雄击杀：heroID 为 EnemyData.heroKillID，1~6 记入对应英雄的击杀成就，-1 为闪电风暴，
	/// 其他（0 火枪手、100000 未记录）没有对应的成就
	/// </summary>
	public void SetKillNum(int heroID) {
		if (heroID == -1) {
			Save(AddEnemyValue(shandianIndex, 1));
		} else if (heroID >= 1 && heroID <= 6) {
			Save(AddHeroValue(heroKillIndex + heroID, 1));
		}
	}

	/// <summary>
	/// 房屋技能：0 茄子打飞怪物，1 战斗鸡击中小火龙，2 快速生长回复的生命
	/// </summary>
	public void HouseSkillKillNum(int houseIndex, int num) {
		if (houseIndex < 0 || houseIndex > 2) {
			return;
		}
		Save(AddHeroValue(houseSkillIndex + houseIndex, num));
	}

	/// <summary>
	/// 长枪人偶一次冲锋消灭的怪物数，记录最高的一次
	/// </summary>
	public void SetChangqiangKill(int killNum) {
		Save(SetHero(20, killNum));
	}

	/// <summary>
	/// 单次对单体怪物造成的伤害，记录最高的一次
	/// </summary>
	public void SetMaxAttack(int power) {
		bool change = SetEnemy(22, power);
		change |= SetEnemy(23, power);
		Save(change);
	}

	/// <summary>
	/// 魔法光束每次造成的伤害，累计本场战斗的总伤害
	/// </summary>
	public void SetMonvAttack(int power) {
		monvAttack += power;
		Save(SetHero(19, monvAttack));
	}

	/// <summary>
	/// 其他成就事件，记录次数加 1
	/// </summary>
	public void SetEnemyOther(int index) {
		if (index < 0 || index >= enemyOther.Length) {
			return;
		}
		enemyOther[index]++;

		switch (index) {
		//冰冻怪物
		case 0:
			Save(AddEnemyValue(24, 1));
			break;
		//5秒内扑灭火精灵的火
		case 1:
			Save(SetLevel(41, 1));
			break;
		//20秒内消灭秃鹫指挥官（从战斗开始计时）
		case 5:
			if (Time.time - startTime <= 20f) {
				Save(SetLevel(45, 1));
			}
			break;
		//炼金师命中石巨人的石头
		case 6:
			Save(AddEnemyValue(25, 1));
			break;
		}
		// 2 被投石命中的次数在消灭石巨人时记录
	}

	/// <summary>
	/// 其他成就的状态，3 要塞炮台、4 火龙果：1 完好，0 被破坏
	/// </summary>
	public void SetEnemyOther(int index, int value) {
		if (index < 0 || index >= enemyOther.Length) {
			return;
		}
		enemyOther[index] = value;
	}

	//当前是否是指定的关卡
	private bool IsStage(int levelId, int stageId) {
		return ParameterManager.nowLevelId == levelId && ParameterManager.nowStageId == stageId;
	}

	// 以下方法返回进度是否有变化；AchievementSystem 只保留较大的值，已达成的成就不再变化

	private bool AddEnemyValue(int index, int num) {
		return SetEnemy(index, AchievementSystem.enemyValue[index] + num);
	}

	private bool AddHeroValue(int index, int num) {
		return SetHero(index, AchievementSystem.heroValue[index] + num);
	}

	private bool SetEnemy(int index, int value) {
		int old = AchievementSystem.enemyValue[index];
		AchievementSystem.setEnemyValue(index, value);
		return old != AchievementSystem.enemyValue[index];
	}

	private bool SetHero(int index, int value) {
		int old = AchievementSystem.heroValue[index];
		AchievementSystem.setHeroValue(index, value);
		return old != AchievementSystem.heroValue[index];
	}

	private bool SetLevel(int index, int value) {
		int old = AchievementSystem.levelValue[index];
		AchievementSystem.setLevelValue(index, value);
		return old != AchievementSystem.levelValue[index];
	}

	//进度有变化时存档，同时检查并弹出达成的成就
	private void Save(bool change) {
		if (change) {
			AchievementSystem.SaveScoreValue();
		}
	}
}
