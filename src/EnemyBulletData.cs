using UnityEngine;

/// <summary>
///敌人子弹脚本  控制子弹的销毁
/// 保存子弹的数据
/// </summary>
public class EnemyBulletData : MonoBehaviour
{

    #region 子弹属性
    /// <summary>
    /// EnemyBulletData holds an enemy bullet's damage and the pool it returns to.
    /// </summary>
    [HideInInspector]
    public int power;
    #endregion
    #region 对象池
    [HideInInspector]
    public PathologicalGames.SpawnPool bulletPool;
    #endregion
    // Use this for initialization
    void Start()
    {
        bulletPool = PathologicalGames.PoolManager.Pools["EnemyBullet"];
    }

    void OnDerstroy()
    {
        // The method name does not match Unity's OnDestroy, so Unity never calls it automatically.
        EnemyBulletSpawn.DespawnBullet(transform);//通知生成器 超出摄像机外销毁
    }
}
