/*
 * Static helpers take enemy bullets from ParameterManager.bulletPool and return them to it. On
 * spawn they copy the attacker's power into the bullet's EnemyBulletData, which the bullet uses
 * when it hits the player.
 */
using UnityEngine;

/// <summary>
/// 敌人子弹生成器：从EnemyBullet对象池（ParameterManager.bulletPool）生成子弹，
/// 把敌人的攻击力交给子弹的EnemyBulletData；子弹用完回收到同一个池子。
/// </summary>
public class EnemyBulletSpawn
{
    /// <summary>
    /// 生成子弹。子弹的方向由子弹自己在OnEnable里计算，这里不旋转。
    /// </summary>
    /// <param name="bulletName">池子里子弹预设的名字</param>
    /// <param name="pos">发射位置</param>
    /// <param name="power">子弹命中玩家时的伤害</param>
    public static void SpwanBullet(string bulletName, Vector3 pos, int power)
    {
        Transform bullet = ParameterManager.bulletPool.Spawn(bulletName, pos, Quaternion.identity);
        // 池子达到上限或没有这个子弹时为null
        if (bullet != null)
        {
            EnemyBulletData data = bullet.GetComponent<EnemyBulletData>();
            if (data != null)
            {
                // Power is written on every spawn because pooled bullets are reused. A prefab
                // without EnemyBulletData still spawns but gets no power here.
                data.power = power;
            }
        }
    }

    /// <summary>
    /// 回收子弹
    /// </summary>
    public static void DespawnBullet(Transform bullet)
    {
        ParameterManager.bulletPool.Despawn(bullet);
    }
}
