/*
 * Schedules enemy spawns for the current stage from a per-stage spawn table. Start takes the
 * "Enemy" pool, then either sets up one fixed entry for the level and stage pair (-2, -2) or reads
 * the table, turns each row into a SpwanMessage with a name-dependent position, and registers a
 * prefab pool per distinct name. The public StartSpwan then starts one coroutine per message.
 * Timed entries subscribe a per-frame callback to the spawn event between their start and end
 * times, and Update invokes that event only while GameManager reports Running. A Level_Time row
 * sets the stage length instead of spawning.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using PathologicalGames;

/// <summary>
/// 生成怪物的结构
/// </summary>
struct SpwanMessage
{
    public string enemyName;
    public Vector3 enemyPos;
    public float enemyStartTime;
    public float enemyEndTime;
    /// <summary>
    /// Zero marks a one-off spawn: AddEnemySpawn then calls SpwanEnemy once instead of subscribing
    /// a repeating callback.
    /// </summary>
    public float enemyInterval;
    public int enemyNum;


    public SpwanMessage(string na, Vector3 v, float s, float e, float i, int n)
    {
        enemyName = na;
        enemyPos = v;
        enemyStartTime = s;
        enemyEndTime = e;
        enemyInterval = i;
        enemyNum = n;
    }
}

/// <summary>
/// 一条线上生成怪物
/// </summary>
public class EnemySpawn : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so it refers to the spawner that woke last.
    /// </summary>
    public static EnemySpawn instance;

    SpawnPool pool;

    Dictionary<int, EnemySpawnJson> enemy;

    EnemySpawnOfTime enemySpawn;

    Vector3 pos;

    SpwanMessage _SpwanMessage;

    /// <summary>
    /// Filled by Start through Add and read by StartSpwan, so StartSpwan has nothing to schedule
    /// until Start has run.
    /// </summary>
    List<SpwanMessage> spwanList;

    /// <summary>
    /// Distinct names that need a prefab pool; Level_Time, Magic_Stone and names containing
    /// "Endless" are left out.
    /// </summary>
    List<string> prefabNames;

    GameObject _Obj;

    PrefabPool prefabPool;
    string enemyName;

    void Awake()
    {
        instance = this;
        spwanList = new List<SpwanMessage>();


        //初始化出生点位置
        ParameterManager.spawnPos = transform.position;
    }

    void Start()
    {
        pool = PoolManager.Pools["Enemy"];

        //放置特殊关卡处理
        if (ParameterManager.nowLevelId == -2 && ParameterManager.nowStageId == -2)
        {
            // The fixed pair (-2, -2) bypasses the spawn table and uses one hard-coded prefab.
            _Obj = Resources.Load("Prefabs/Enemy/GoldEnemy_Huoche") as GameObject;
            prefabPool = new PrefabPool(_Obj.transform);
            pool._perPrefabPoolOptions.Add(prefabPool);
            // Option index 0 is this prefab only if the pool had no options before.
            pool.CreatePrefabPool(pool._perPrefabPoolOptions[0]);
            
            ParameterManager.maxStateProgress = 45;
            pos = transform.position;
            pos.y = -3.82f;
            // Start 3 s, end 4 s, interval 0 and count 1, so one instance appears once, 3 seconds
            // after StartSpwan.
            Add("GoldEnemy_Huoche", pos, 3, 4, 0, 1);
        }
        else
        {
            // The table is looked up with both ids plus one, e.g. level 0 stage 2 reads table (1,
            // 3).
            enemy = EnemySpawnJson.GetInstance().getSpawnJson(ParameterManager.nowLevelId + 1, ParameterManager.nowStageId + 1);
            InisSpwan();
            AddEnemyToPool();
        }
    }

    delegate void SpawnDelegate();
    /// <summary>
    /// Multicast event; each timed entry adds its callback for its active window, so several
    /// entries can spawn in the same frame.
    /// </summary>
    event SpawnDelegate spawn;

    void Update()
    {
        //分别生成怪物

        if (GameManager.gameState == GameState.Running && spawn != null)
        {
            spawn();
        }
    }

    void InisSpwan()
    {
        prefabNames = new List<string>();


        foreach (var item in enemy)
        {
            // Resets to the spawner's position for each row, so an offset set for one name does
            // not carry into the next.
            pos = transform.position;
            enemyName = item.Value.enemyName;
            if (!enemyName.Equals("Level_Time") && !enemyName.Equals("Magic_Stone") && !enemyName.Contains("Endless") && !prefabNames.Contains(item.Value.enemyName))
            {
                prefabNames.Add(item.Value.enemyName);
            }

            // Branches are tested in order and the first match wins; most set only y, keeping the
            // spawner's x.
            if (enemyName.Contains("ijing") ||
                enemyName.Contains("eibing") ||
                enemyName.Contains("ulou") ||
                enemyName.Contains("unbing") ||
                enemyName.Contains("Laoshujing") ||
                enemyName.Equals("Enemy_Jiumingmao") ||
                enemyName.Equals("Enemy_Wakuangshouren") ||
                enemyName.Equals("Baoxiang_Tu") ||
                enemyName.Equals("Baoxiang_Jintu")
                )
            {
                pos.y = -3.35f;
            }
            else if (enemyName.Equals("Enemy_Tujiuzhihuiguan") ||
                enemyName.Contains("Feikongting"))
            {
                pos.y = 3f;
            }
            else if (enemyName.Contains("Paoche"))
            {
                pos.y = -2.5f;
            }
            else if (enemyName.Contains("Bianfuwang"))
            {
                pos.y = 2.5f;
            }
            else if (enemyName.Equals("Boss_Shijuren") || enemyName.Equals("Boss_Yaosai"))
            {
                pos.y = -3.8f;
            }
            else if (enemyName.Equals("Boss_Heiyanlong"))
            {
                // The only branch that also moves x.
                pos.x = 13f;
                pos.y = -1.5f;
            }
            else if (enemyName.Equals("Level_Time"))
            {
                ParameterManager.maxStateProgress = item.Value.enemyEndTime;
                // Level_Time sets the stage length and skips Add, so it never reaches the spawn
                // list.
                continue;
            }
            else if (item.Value.enemyName.Equals("Enemy_Mark1"))
            {
                // Marker rows add a progress-bar thumb at their start time and still fall through
                // to Add; their prefabs load from Prefabs/Object.
                BattleControll.instance.AddProgress(item.Value.enemyStartTime, "ProgressThumb");
            }
            else if (item.Value.enemyName.Equals("Enemy_Mark2"))
            {
                BattleControll.instance.AddProgress(item.Value.enemyStartTime, "ProgressBossThumb");
            }

            Add(item.Value.enemyName, pos, item.Value.enemyStartTime, item.Value.enemyEndTime, item.Value.enemyInterval, item.Value.enemyNum);

            
            
        }
    }

    public void StartSpwan()
    {
        for (int i = 0; i < spwanList.Count; i++)
        {
            if (spwanList[i].enemyName.Equals("Magic_Stone"))
            {
                // Magic_Stone has no enemy prefab; it goes to SkillPointController instead of an
                // EnemySpawnOfTime.
                StartCoroutine(AddSkillPointSpawn(spwanList[i].enemyStartTime, spwanList[i].enemyEndTime, spwanList[i].enemyInterval));
            }
            else
            {
                enemySpawn = new EnemySpawnOfTime(pool, spwanList[i].enemyPos, spwanList[i].enemyName, spwanList[i].enemyInterval, spwanList[i].enemyNum);

                StartCoroutine(AddEnemySpawn(enemySpawn, spwanList[i].enemyStartTime, spwanList[i].enemyEndTime));
            }
        }

    }

    private void Add(string _Name, Vector3 _Pos, float start, float end, float interval, int num)
    {
        _SpwanMessage = new SpwanMessage(_Name, _Pos, start, end, interval, num);
        spwanList.Add(_SpwanMessage);
    }

    private void AddEnemyToPool()
    {

        for (int i = 0; i < prefabNames.Count; i++)
        {
            //识别为显示的物体
            if (prefabNames[i].Contains("Enemy_Mark"))
            {
                // Marker prefabs live apart from enemy prefabs, so the folder is chosen by name.
                _Obj = Resources.Load("Prefabs/Object/" + prefabNames[i]) as GameObject;


            }
            else
            {
                _Obj = Resources.Load("Prefabs/Enemy/" + prefabNames[i]) as GameObject;
           
            }
            prefabPool = new PrefabPool(_Obj.transform);
            prefabPool.preloadAmount = 0;
            pool._perPrefabPoolOptions.Add(prefabPool);
            // Indexing by i assumes the pool's option list was empty before this loop, so entry i
            // is prefabNames[i]; preloadAmount 0 means instances are only created when first spawned.
            pool.CreatePrefabPool(pool._perPrefabPoolOptions[i]);
        }

    }


    IEnumerator AddEnemySpawn(EnemySpawnOfTime enemy, float startTime, float endTime)
    {
        yield return new WaitForSeconds(startTime);
        // With start 10 and end 25, StartSpawn is subscribed from 10 s to 25 s after the coroutine
        // starts. WaitForSeconds uses scaled time, so pausing through timeScale also delays these
        // windows.
        if (enemy.enemyInterval != 0)
        {
            spawn += enemy.StartSpawn;
            yield return new WaitForSeconds(endTime - startTime);
            spawn -= enemy.StartSpawn;
            
        }
        else
        {
            enemy.SpwanEnemy(enemy.enemyName);
        }        
    }

    IEnumerator AddSkillPointSpawn(float startTime, float endTime, float interval)
    {
        yield return new WaitForSeconds(startTime);
        // The interval is passed before subscribing, so the first StartSpawn call already uses it.
        SkillPointController.instance.SetTime(interval);
        spawn += SkillPointController.instance.StartSpawn;
        yield return new WaitForSeconds(endTime - startTime);
        spawn -= SkillPointController.instance.StartSpawn;
    }


}
