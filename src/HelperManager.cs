/*
 * Keeps the tutorial stage and comic progress in static fields behind a lazily created instance.
 * SetDefault loads both values from GameInfoManager, and MangaPlay and SetStage each change one
 * value and then save both together through SetHelperMangaInfo.
 */
using UnityEngine;

/// <summary>
/// 新手引导管理
/// </summary>
public class HelperManager
{
  public enum HelpState
  {
    NewPlayer = 0,
    FirstBattle = 1,
    Score = 2,
    BuyHero = 3,
    UpgradeHero = 4,
    SecondBattle = 5,
    End = 6
  }
  
  //当前的状态
  public static HelpState state;

  //漫画内容的状态
  public static int manga;

  //实例
  private static HelperManager instance;

  public static HelperManager GetInistance()
  {
    if (instance == null)
    {
      instance = new HelperManager();
    }
    return instance;
  }

  /// <summary>
  /// 设置默认信息
  /// </summary>
  public void SetDefault()
  {
    // The stored integer is cast directly to HelpState, whose values run from 0 for NewPlayer to 6
    // for End.
    state = (HelperManager.HelpState)GameInfoManager.GetInstance().GetHelperInfo();
    manga = GameInfoManager.GetInstance().GetMangaInfo();
  }

  /// <summary>
  /// 漫画进度的设置
  /// </summary>
  /// <param name="i"></param>
  public void MangaPlay(int i)
  {
    // Stores the index after the one played, so playing comic 2 saves 3.
    manga = i+1;
    GameInfoManager.GetInstance().SetHelperMangaInfo((int)state, manga);
  }

  /// <summary>
  /// 设置阶段
  /// </summary>
  /// <param name="s"></param>
  public void SetStage(HelpState s)
  {
    state = s;
    GameInfoManager.GetInstance().SetHelperMangaInfo((int)state, manga);
  }


}
