/*
 * Runs one endless-mode wave: Start reads a randomly numbered spawn config, InisSpwan turns each
 * entry into a spawn message with a screen position, and StartSpwan gives every message its own
 * coroutine. Each coroutine counts itself in spwanNum, waits for its start time, then either hooks
 * its spawner onto the spawn event that Update fires each frame or spawns once. The shared counter
 * is what lets the last coroutine to end destroy the object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

/// <summary>
/// EndlessEnemy picks a random wave config, schedules each entry's spawning, and destroys itself
/// once every entry has finished.
/// </summary>
public class EndlessEnemy : MonoBehaviour
{
    public string endlessType;                        //无尽关卡编号
    public int maxID;                       //关卡最大编号

    private Dictionary<int, EnemySpawnJson> enemy;       //出怪
    private EnemySpawnOfTime enemySpawn;                    //单个小怪产生情况

    private SpwanMessage _SpwanMessage;
    private List<SpwanMessage> spwanList;

    private Vector3 pos;                             //产生位置
    private SpawnPool pool;                          //产生的对象池
    private SpawnPool enemypool;

    private string enemyName;                   
    private GameObject _Obj;
    private PrefabPool prefabPool;
    private int spwanNum;
    private int randomID;

    private delegate void SpawnDelegate();

    private event SpawnDelegate spawn;
    // Use this for initialization
    void Start()
    {
        pool = PoolManager.Pools["Endless"];
        // The int overload excludes the upper bound, so with maxID 5 the config number is 1 to 4.
        randomID = UnityEngine.Random.Range(1, maxID);
        print(endlessType + randomID);
        enemy = EnemySpawnJson.GetInstance().getSpawnJson("Endless", endlessType + randomID);
        spwanList = new List<SpwanMessage>();
        InisSpwan();
        // Zeroed before StartSpwan because each coroutine increments it as soon as it starts,
        // before its first wait; all entries are counted before any can finish.
        spwanNum = 0;
        StartSpwan();
    }
    // Update is called once per frame
    void Update()
    {
        if (spawn != null)
        {
            spawn();
        }
    }
    /// <summary>
    /// 初始化出怪信息
    /// </summary>
    void InisSpwan()
    {
        // Each call counts one more endless wave in the shared counter.
        ParameterManager.endlessWave++;
        foreach (KeyValuePair<int, EnemySpawnJson> val in enemy)
        {
            
            // Reset from the object's position for every entry, so a y chosen for one enemy does
            // not carry over; x is fixed at 13 and names that match no rule keep the object's own
            // y.
            pos = transform.position;
            pos.x = 13;

            enemyName = val.Value.enemyName;
            //判断Y轴死亡位置 地面敌人
            if (enemyName.Contains("ijing")         //书记官
                || enemyName.Contains("eibing")     //饿病
                || enemyName.Contains("ulou")       //僵尸
                || enemyName.Contains("unbing")     //鼠疫
                || enemyName.Contains("Laoshujing") //老鼠精
                || enemyName.Equals("Enemy_Jiumingmao")         //九命猫
                || enemyName.Equals("Enemy_Wakuangshouren")     //挖矿手人
                || enemyName.Equals("Baoxiang_Tu")  //宝箱  
                || enemyName.Equals("Baoxiang_Jintu")) //金宝箱
            {
                // Ground units sit at -3.35; the chains are checked in order, so a name matching a
                // ground rule never reaches the flying rules.
                pos.y = -3.50f + 0.15f;
            }
                //飞行生物
            else if (enemyName.Equals("Enemy_Tujiuzhihuiguan")        //兔子飞行官
                     || enemyName.Contains("Feikongting"))       //飞空艇生物
            {
                pos.y = 2f + 1;
            }
            else if (enemyName.Contains("Paoche"))         //炮车
            {
                pos.y = -2.5f;
            }//蝙蝠王
            else if (enemyName.Contains("Bianfuwang"))         //蝙蝠王
            {
                pos.y = 2.5f;
            }
            Add(val.Value.enemyName, pos, val.Value.enemyStartTime, val.Value.enemyEndTime, val.Value.enemyInterval, val.Value.enemyNum);
        }
    }
    //添加出怪
    void Add(string _Name, Vector3 _Pos, float start, float end, float interval, int num)
    {
        _SpwanMessage = new SpwanMessage(_Name, _Pos, start, end, interval, num);
        spwanList.Add(_SpwanMessage);
    }

    //开始出怪
    public void StartSpwan()
    {
        //如果有足够的对象池 这里可以省 去无限写出怪的问题
        for ( int i = 0; i < spwanList.Count; i++)
        {
            //随机产生怪物的间隔时间
            enemySpawn = new EnemySpawnOfTime(pool, spwanList[i].enemyPos, spwanList[i].enemyName, spwanList[i].enemyInterval, spwanList[i].enemyNum);
            StartCoroutine(AddEnemySpawn(enemySpawn, spwanList[i].enemyStartTime, spwanList[i].enemyEndTime));
        }

    }

    /// <summary>
    /// 产生时间控制
    /// </summary>
    IEnumerator AddEnemySpawn(EnemySpawnOfTime enemy, float startTime, float endTime)
    {
        spwanNum ++;
        yield return new WaitForSeconds(startTime);
        // An interval of 0 means a single immediate batch.
        if (enemy.enemyInterval != 0)
        {
            spawn += enemy.StartSpawn;
            // The spawner runs every frame for endTime - startTime seconds; with start 2 and end
            // 10 it stays hooked for 8 seconds.
            yield return new WaitForSeconds(endTime - startTime);
            spawn -= enemy.StartSpawn;
        }else
        {
            enemy.SpwanEnemy(enemy.enemyName);
        }
        spwanNum--;
        // With an empty config no coroutine starts, so this point is never reached and the object
        // stays.
        if(spwanNum <= 0)
        {
            Destroy(gameObject);
        }
    }
}
