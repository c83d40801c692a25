/*
 * Runs one battle. Awake resets static battle state and shared managers, and Start loads a
 * background chosen by level and stage and stores the gold and score icon positions in
 * ParameterManager. While gameState is Running, Update calls BattleControll's Listener each frame,
 * handles the player's health reaching zero through the revive window and the static settlement
 * flag, and ends the battle as cleared once gameTime has passed maxStateProgress and no enemies
 * remain for three seconds. Settlement sets gameState to End, stores the result in
 * ParameterManager.isVictory and changes scene.
 */
using UnityEngine;

/// <summary>
/// 游戏管理，包括游戏状态的管理、游戏的设置等
/// </summary>
public class GameManager : MonoBehaviour
{

  //UI摄像机
  public Camera guiCamera;

  //玩家的物体，用于敌人的追踪
  public Transform player;

  //金币图标的对象
  public Transform goldIcon;

  //金币图标的位置
  public Transform goldPos;

  //积分图标的对象
  public Transform scoreIcon;

  //积分图标的位置
  public Transform scorePos;

  //游戏状态
  public static GameState gameState;

  //结算标记
  public static int settlement;

  //障碍物房屋的对象
  private GameObject house;

  //战斗控制的单例的实例
  private BattleControll battle;

  //结算的计时
  private float settlementTime;

  private void Awake()
  {
    gameState = GameState.Start;
    settlementTime = 0f;
    // Update reads -1 as waiting for a choice, 1 as revive and any other value as ending the
    // battle.
    settlement = -1;
    ParameterManager.Initialization();
    FloatingWindowManager.GetInistance().Reast();
    ItemManager.ReastCDList();
    Enemy_Jiumingmao.life = 0; //重置该种邪门的生命值
    AchievementController.GetInistance().ValueInit();
    SoundManager.instance.PlayBGM();
    SettlementManager.SetOldScore();
  }

  private void Start()
  {
    //根据地图的不同载入对应的背景
    SelectBackground();

    //存储图标的位置
    ParameterManager.goldPos = goldPos.position;
    ParameterManager.goldBoomPos = goldIcon.position;
    ParameterManager.scorePos = scorePos.position;
    ParameterManager.scoreBoomPos = scoreIcon.position;
  }
  
  private void Update()
  {
    if (gameState == GameState.Running)
    {
      // The instance is fetched lazily, and Listener is not called in the frame it is fetched.
      if (battle == null)
      {
        battle = BattleControll.instance;
      }
      else
      {
        battle.Listener();
      }
      
      if (ParameterManager.nowHealth <= 0)
      {
        //房屋倒下时打开复活窗口：settlement为-1时等待选择，1为复活继续，0为结算
        if (settlement == -1)
        {
          // Called every frame while health is zero and settlement stays -1.
          BattleRevive.instance.OpenWindow();
        }
        else if (settlement == 1)
        {
          // Set back to -1 so the next time health reaches zero the window opens again.
          settlement = -1;
          ParameterManager.InitPlayerHealth();
        }
        else
        {
          if (ParameterManager.isGuardStone == 2)
          {
            ParameterManager.SetGuardStoneState(1);
          }
          Settlement(0);
        }
      }
      else if(GameTimer.gameTime > ParameterManager.maxStateProgress)
      {
        // Any remaining enemy, boss or other unit restarts the countdown, so all three lists must
        // stay empty for three seconds in a row.
        if (ParameterManager.enemyArray.Count > 0 || ParameterManager.bossArray.Count > 0 || ParameterManager.otherArray.Count > 0)
        {
          settlementTime = 0f;
        }
        else
        {
          if (settlementTime < 3f)
          {
            settlementTime += Time.deltaTime;
          }
          else
          {
            Settlement(1);//最后一个刷新完毕3s后没有剩余敌人则为通关
          }  
        }
      }
    }
  }

  //根据地图类型载入对应的背景
  private void SelectBackground() {
    // Stage ids below 6 use the first background of the level's pair and higher ids use the
    // second, so level 1 with stage 7 loads Bg4; unknown levels fall back to Bg1.
    switch(ParameterManager.nowLevelId){
      case 0:
        if(ParameterManager.nowStageId<6)Instantiate(Resources.Load("Prefabs/Background/Bg1") as GameObject);
        else Instantiate(Resources.Load("Prefabs/Background/Bg2") as GameObject);
        break;
      case 1:
        if(ParameterManager.nowStageId<6)Instantiate(Resources.Load("Prefabs/Background/Bg3") as GameObject);
        else Instantiate(Resources.Load("Prefabs/Background/Bg4") as GameObject);
        break;
      case 2:
        if(ParameterManager.nowStageId<6)Instantiate(Resources.Load("Prefabs/Background/Bg5") as GameObject);
        else Instantiate(Resources.Load("Prefabs/Background/Bg6") as GameObject);
        break;
      default:
        Instantiate(Resources.Load("Prefabs/Background/Bg1") as GameObject);
        break;
    }
  }

  private void Settlement(int flag)
  {
    gameState = GameState.End;

    // When both ids are negative, the result is forced to -1 whatever flag was passed in.
    if (ParameterManager.nowLevelId < 0 && ParameterManager.nowStageId < 0) {
      flag = -1;
    }

    ParameterManager.isVictory = flag;
    SceneManager.GetInistance().ToSettlement();
  }
}
