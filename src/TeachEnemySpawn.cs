/*
 * Spawns the tutorial's enemies from the Teach spawn table. Start builds one SpwanMessage per
 * table entry, creates one prefab pool per distinct name in the Enemy SpawnPool, then starts a
 * timed coroutine for each entry. These steps must run in that order, because pooling reads
 * prefabNames and starting reads spwanList, and InisSpwan fills both. Interval spawners are
 * attached to the spawn event for their active window, and Update calls every attached StartSpawn
 * once a frame. Zero-interval entries spawn a single enemy when their start time comes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class TeachEnemySpawn : MonoBehaviour
{
    Dictionary<int, EnemySpawnJson> enemy;
    private delegate void SpawnDelegate();
    private event SpawnDelegate spawn;
    EnemySpawnOfTime enemySpawn;

    SpwanMessage _SpwanMessage;
    List<SpwanMessage> spwanList;

    Vector3 pos;
    List<string> prefabNames;
    GameObject _Obj;
    PrefabPool prefabPool;
    string enemyName;
    SpawnPool pool;

    void Start()
    {
        pool = PoolManager.Pools["Enemy"];
        //将数据定义好
        enemy = EnemySpawnJson.GetInstance().getSpawnJson("Teach", "Teach");
        //创造一个等待生成的列表
        spwanList = new List<SpwanMessage>();
        //将获取到的敌人数据添加到元素值中
        InisSpwan();
        //添加敌人生成与回收
        AddEnemyToPool();
        //开始生成敌人
        StartSpwan();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void Update()
    {
        //调用新的敌人生成方法
        if (spawn != null)
            spawn();
    }

    /// <summary>
    /// 初始化敌人生成
    /// </summary>
    void InisSpwan()
    {
        // Each name is collected only once, so an enemy listed in several entries gets a single
        // prefab pool.
        prefabNames = new List<string>();//去重用
        foreach (KeyValuePair<int, EnemySpawnJson> item in enemy)
        {
            if (!prefabNames.Contains(item.Value.enemyName))
                prefabNames.Add(item.Value.enemyName);

            pos = transform.position;

            // Every enemy enters at x 13. y is chosen by name below, and names that match no rule
            // keep this object's own y.
            pos.x = 13f;
            enemyName = item.Value.enemyName;
            if (enemyName.Contains("ijing") || enemyName.Contains("eibing") || enemyName.Contains("ulou") || enemyName.Contains("unbing") || enemyName.Contains("Laoshujing") || enemyName.Equals("Enemy_Jiumingmao") || enemyName.Equals("Enemy_Wakuangshouren") || enemyName.Equals("Baoxiang_Tu") || enemyName.Equals("Baoxiang_Jintu"))
            {
                pos.y = -3.35f;
            }
            else if (enemyName.Equals("Enemy_Tujiuzhihuiguan") || enemyName.Contains("Feikongting"))
            {
                pos.y = 3;
            }
            else if (enemyName.Contains("Paoche"))
            {
                pos.y = -2.5f;
            }
            else if (enemyName.Contains("Bianfuwang"))
            {
                pos.y = 2.5f;
            }
            // pos is a Vector3 struct, so each entry gets its own copy even though the field is
            // reused.
            Add(item.Value.enemyName, pos, item.Value.enemyStartTime, item.Value.enemyEndTime, item.Value.enemyInterval, item.Value.enemyNum);
        }
    }
    /// <summary>
    /// 添加敌人
    /// </summary>
    /// <param name="_Name"></param>
    /// <param name="_Pos"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="interval"></param>
    /// <param name="num"></param>
    void Add(string _Name, Vector3 _Pos, float start, float end, float interval, int num)
    {
        _SpwanMessage = new SpwanMessage(_Name, _Pos, start, end, interval, num);
        spwanList.Add(_SpwanMessage);
    }
    /// <summary>
    /// 添加进入生成池
    /// </summary>
    void AddEnemyToPool()
    {
        for (int i = 0; i < prefabNames.Count; i++)
        {
            if (prefabNames[i].Equals("Enemy_Mark1") || prefabNames[i].Equals("Enemy_Mark1"))
            {
                // Names matched here load from Prefabs/Object instead of Prefabs/Enemy.
                _Obj = Resources.Load("Prefabs/Object/" + prefabNames[i]) as GameObject;//加载敌人预制体
            }
            else
            {
                _Obj = Resources.Load("Prefabs/Enemy/" + prefabNames[i]) as GameObject;//加载敌人预制体
            }
            prefabPool = new PrefabPool(_Obj.transform);
            pool._perPrefabPoolOptions.Add(prefabPool);
            pool.CreatePrefabPool(pool._perPrefabPoolOptions[i]);
        }
    }
    /// <summary>
    /// 开始生成敌人
    /// </summary>
    public void StartSpwan()
    {
        for (int i = 0; i < spwanList.Count; i++)
        {
            enemySpawn = new EnemySpawnOfTime(pool, spwanList[i].enemyPos, spwanList[i].enemyName, spwanList[i].enemyInterval, spwanList[i].enemyNum);
            // A new EnemySpawnOfTime is made per entry and handed to its own coroutine, so the
            // enemySpawn field only holds the last one.
            StartCoroutine(AddEnemySpawn(enemySpawn, spwanList[i].enemyStartTime, spwanList[i].enemyEndTime));
        }
    }

    /// <summary>
    /// 通过时间轴添加敌人
    /// </summary>
    /// <param name="enemy"></param>
    /// <param name="startTime"></param>
    /// <param name="endTime"></param>
    IEnumerator AddEnemySpawn(EnemySpawnOfTime enemy, float startTime, float endTime)
    {
        yield return new WaitForSeconds(startTime);

        // For example, start 5 and end 20 keep the spawner attached from 5 s to 20 s. An interval
        // of 0 marks a one-off spawn, and endTime is then unused.
        if (enemy.enemyInterval != 0)//如果调用生成方法
        {
            spawn += enemy.StartSpawn;
            yield return new WaitForSeconds(endTime - startTime);
            spawn -= enemy.StartSpawn;
        }
        else //如果调用BOSS生成方法
        {
            enemy.SpwanEnemy(enemy.enemyName);
        }
    }
}
