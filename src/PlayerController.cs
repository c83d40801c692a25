/*
 * ToPause stores each hero's spine timeScale under ParameterManager.player and sets it to 0, and
 * ToResume restores the stored speeds. The calls must alternate, because a second ToPause before
 * ToResume would store the frozen 0 as the speed to restore.
 */
using UnityEngine;

/// <summary>
/// 玩家（房屋上的英雄）的暂停与恢复，供时间停止使用。
/// 暂停时英雄的spine动画速度设为0，攻击动画的事件不再触发，英雄不再射击；
/// 恢复时还原暂停前的动画速度（各英雄的攻击速度不同）。
/// </summary>
public class PlayerController
{
    private static HeroData[] heroes; //暂停的英雄
    private static float[] timeScales; //暂停前的动画速度

    public static void ToPause()
    {
        // 英雄都是玩家（ParameterManager.player）的子物体
        if (ParameterManager.player == null)
        {
            heroes = null;
            return;
        }
        heroes = ParameterManager.player.GetComponentsInChildren<HeroData>();
        timeScales = new float[heroes.Length];
        for (int i = 0; i < heroes.Length; i++)
        {
            timeScales[i] = heroes[i].anim.timeScale;
            heroes[i].anim.timeScale = 0;
        }
    }

    public static void ToResume()
    {
        if (heroes == null)
        {
            return;
        }
        for (int i = 0; i < heroes.Length; i++)
        {
            // 暂停中被销毁、或被技能改过动画速度的英雄不再改动
            if (heroes[i] != null && heroes[i].anim.timeScale == 0)
            {
                heroes[i].anim.timeScale = timeScales[i];
            }
        }
        // Clearing the array makes a repeated ToResume do nothing.
        heroes = null;
    }
}
