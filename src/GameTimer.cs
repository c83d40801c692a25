/*
 * Advances two static clocks only while the battle is Running and time is not stopped: gameTime
 * from Time.deltaTime and realGameTime from RealTime.deltaTime.
 */
using UnityEngine;

/// <summary>
/// 游戏计时器
/// </summary>
public class GameTimer : MonoBehaviour
{
  //游戏内部计时
  public static float gameTime;

  //实际游戏计时
  public static float realGameTime;

  private void Start()
  {
    gameTime = 0f;
  }

  private void Update()
  {
    if (GameManager.gameState == GameState.Running && !ParameterManager.isTimeStop)
    {
      realGameTime += RealTime.deltaTime;
      gameTime += Time.deltaTime;
    }
  }
}
