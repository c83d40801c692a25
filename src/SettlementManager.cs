/*
 * Runs once when the result scene starts. It adds the battle's gold, saves the outcome (and, for a
 * won story stage, the stars and achievements), then fills the labels and stars. The mode comes
 * from nowLevelId and nowStageId: -1,-1 is endless, -2,-2 is the gold stage, and both zero or
 * above is a story stage. SetOldScore must run before the battle, because the new-record check
 * needs the best score from before this run was saved.
 */
using UnityEngine;

/// <summary>
/// 结算场景的管理：显示本局的结果并存档，按钮返回选关或者再玩一次
/// </summary>
public class SettlementManager : MonoBehaviour
{

  //胜利、失败的图标
  public UISprite victorySprite;
  public UISprite defeatSprite;

  //关卡名（无尽模式、金币关卡显示模式名）
  public UILabel stageLabel;

  //本局分数
  public UILabel scoreLabel;

  //最高分（关卡的最高分或无尽模式的最高分）
  public UILabel highScoreLabel;

  //刷新纪录的图标
  public UISprite newRecordSprite;

  //最大连击
  public UILabel comboLabel;

  //无尽模式的波数
  public UILabel waveLabel;

  //本局获得的金币
  public UILabel goldLabel;

  //星级评价的三颗星
  public UISprite starSprite1;
  public UISprite starSprite2;
  public UISprite starSprite3;

  //返回选关、再玩一次的按钮
  public UIButton selectButton;
  public UIButton replayButton;

  //战斗开始前的旧最高分
  private static int oldScore;

  /// <summary>
  /// 战斗开始时记下旧的最高分（GameManager.Awake 调用），结算时用来判断是否刷新纪录
  /// </summary>
  public static void SetOldScore()
  {
    // oldScore is static, so the value taken in the battle scene is still there in this scene; the
    // gold stage leaves it at 0.
    oldScore = 0;
    if (IsEndless())
    {
      oldScore = ParameterManager.endlessHighScore;
    }
    else if (IsStoryStage())
    {
      int oldCombo = 0;
      int oldStar = 0;
      ParameterManager.GetScoreInfo(ref oldScore, ref oldCombo, ref oldStar);
    }
  }

  /// <summary>
  /// 星级评价：失败为0星；胜利时按房屋剩余血量的比例，2/3以上3星，1/3以上2星，其余1星
  /// </summary>
  /// <param name="flag">结果：1胜利，0失败</param>
  /// <param name="healthRate">房屋剩余血量的比例（0到1）</param>
  public static int CountStar(int flag, float healthRate)
  {
    if (flag != 1)
    {
      return 0;
    }
    // Example: 0.7 of health left gives 3 stars, 0.5 gives 2 and 0.2 gives 1. Exactly one third
    // gives 2 because the checks use >=.
    if (healthRate >= 2f / 3f)
    {
      return 3;
    }
    if (healthRate >= 1f / 3f)
    {
      return 2;
    }
    return 1;
  }

  private void Awake()
  {
    EventDelegate.Add(selectButton.onClick, SceneManager.GetInistance().ToSelectScene);
    EventDelegate.Add(replayButton.onClick, SceneManager.GetInistance().ToLoading);
  }

  private void Start()
  {
    int score = ParameterManager.GetGameScore();
    int combo = ParameterManager.GetMaxCombo();

    //金币妖精在场时关卡内的金币翻倍，加到玩家的金币里并存档
    int gold = ParameterManager.GetBattleGold() * ParameterManager.doubleGold;
    // gold already includes the doubleGold multiplier. For example, 120 battle gold with a
    // multiplier of 2 adds 240, and the same 240 is shown in goldLabel.
    ParameterManager.SetGold(gold);

    bool newRecord = false;
    int highScore = 0;
    int star = 0;

    if (IsEndless())
    {
      //无尽模式：只保存更高的最高分
      newRecord = ParameterManager.SetEndlessHighScore(score);
      highScore = ParameterManager.endlessHighScore;
      stageLabel.text = "无尽模式";
    }
    else if (IsStoryStage())
    {
      star = CountStar(ParameterManager.isVictory, ParameterManager.GetPlayerHealth());
      ParameterManager.levelStar = star;
      if (ParameterManager.isVictory == 1)
      {
        //胜利：保存分数、连击、星数，并解锁下一关
        ParameterManager.SetStageInfo();
        SetStageAchievement(star);
      }
      else
      {
        //失败：只保存分数和连击，不解锁（ParameterManager.SetStageInfo 不看胜负就会解锁）
        GameInfoManager.GetInstance().SetStageInfo(ParameterManager.nowLevelId, ParameterManager.nowStageId, score, combo, star, false);
      }
      //所有关卡最高分之和的纪录
      ParameterManager.GetAllScoreInfo();

      // Compared with the score from before the battle, because the stored best may already be
      // this run's score after saving.
      newRecord = score > oldScore;
      int bestCombo = 0;
      int bestStar = 0;
      // Read after saving, so the label shows the best score including this run.
      ParameterManager.GetScoreInfo(ref highScore, ref bestCombo, ref bestStar);
      stageLabel.text = (ParameterManager.nowLevelId + 1) + "-" + (ParameterManager.nowStageId + 1);
    }
    else
    {
      //金币关卡：只结算金币
      stageLabel.text = "金币关卡";
    }

    victorySprite.gameObject.SetActive(ParameterManager.isVictory == 1);
    defeatSprite.gameObject.SetActive(ParameterManager.isVictory == 0);

    scoreLabel.text = score.ToString();
    comboLabel.text = combo.ToString();
    goldLabel.text = gold.ToString();

    // The gold stage hides the high score. waveLabel gets text in every mode but is shown only in
    // endless.
    highScoreLabel.gameObject.SetActive(IsEndless() || IsStoryStage());
    highScoreLabel.text = highScore.ToString();
    newRecordSprite.gameObject.SetActive(newRecord);

    waveLabel.gameObject.SetActive(IsEndless());
    waveLabel.text = "Wave " + ParameterManager.endlessWave;

    starSprite1.gameObject.SetActive(star >= 1);
    starSprite2.gameObject.SetActive(star >= 2);
    starSprite3.gameObject.SetActive(star >= 3);

    //金币关卡有冷却时间，不能从这里直接再玩
    replayButton.gameObject.SetActive(!IsGoldStage());
  }

  /// <summary>
  /// 通关的关卡成就（levelScoreSheet）：0 首次通过1-1，1~36 3星通关各关，37~39 3星通关整章，
  /// 40 未受到九命猫攻击伤害通关1-6；以及英雄通关成就（无尽模式和金币关卡没有胜负，不算通关）
  /// </summary>
  private void SetStageAchievement(int star)
  {
    int level = ParameterManager.nowLevelId;
    int stage = ParameterManager.nowStageId;
    if (level == 0 && stage == 0)
    {
      AchievementSystem.setLevelValue(0, 1);
    }
    if (star >= 3)
    {
      // Slot is 1 + level * StageCount + stage. For example, with a StageCount of 12, level 1
      // stage 4 (shown as 2-5) maps to 1 + 12 + 4 = 17.
      AchievementSystem.setLevelValue(1 + level * ParameterManager.StageCount + stage, 1);
    }
    //整章的每一关都是3星（读刚保存的最高星数）
    bool allStar = true;
    // Reads every stage of the chapter after this stage's stars were saved, so the current stage
    // counts with its new stars.
    for (int i = 0; i < ParameterManager.StageCount; i++)
    {
      if (GameInfoManager.GetInstance().GetScoreStarInfo(level, i) < 3)
      {
        allStar = false;
      }
    }
    if (allStar)
    {
      AchievementSystem.setLevelValue(37 + level, 1);
    }
    if (level == 0 && stage == 5 && AchievementController.noHurt)
    {
      AchievementSystem.setLevelValue(40, 1);
    }
    //英雄通关成就（heroScoreSheet，按上阵的英雄）：0~6 使用该英雄通关，7 火枪手、炼金师、魔法师的组合通关1-12，
    //11 只使用火枪手通关1-4，18 精灵弓手在1号位（下方，新手教学里的“1楼”）通关
    string[] heroes = { ParameterManager.topHeroName, ParameterManager.centerHeroName, ParameterManager.bottomHeroName };
    bool[] played = new bool[7];
    for (int id = 0; id < played.Length; id++)
    {
      // A hero counts as played when its name is on any of the three spots; ids 0 to 6 are
      // checked.
      played[id] = System.Array.IndexOf(heroes, ParameterManager.heroAttribute[id].heroName) >= 0;
      if (played[id])
      {
        AchievementSystem.setHeroValue(id, AchievementSystem.heroValue[id] + 1);
      }
    }
    if (level == 0 && stage == 11 && played[0] && played[1] && played[2])
    {
      AchievementSystem.setHeroValue(7, 1);
    }
    // The joined names equal hero 0's name only when that hero holds one spot and the other two
    // names are empty strings.
    if (level == 0 && stage == 3 && string.Concat(heroes) == ParameterManager.heroAttribute[0].heroName)
    {
      AchievementSystem.setHeroValue(11, 1);
    }
    // Adds one on each win with that hero on the bottom spot, rather than setting the value to 1.
    if (ParameterManager.bottomHeroName == ParameterManager.heroAttribute[3].heroName)
    {
      AchievementSystem.setHeroValue(18, AchievementSystem.heroValue[18] + 1);
    }
    //存档，达成的成就当场弹出提示
    AchievementSystem.SaveScoreValue();
  }

  private static bool IsStoryStage()
  {
    // Endless and the gold stage use negative ids, so they fail this test.
    return ParameterManager.nowLevelId >= 0 && ParameterManager.nowStageId >= 0;
  }

  private static bool IsEndless()
  {
    return ParameterManager.nowLevelId == -1 && ParameterManager.nowStageId == -1;
  }

  private static bool IsGoldStage()
  {
    return ParameterManager.nowLevelId == -2 && ParameterManager.nowStageId == -2;
  }
}
