/*
 * Registers a prefab pool for every enemy type with the SpawnPool on this object, but only when
 * nowLevelId is -1. Names containing Baoxiang load from Prefabs/Enemy/ by their plain name; all
 * others get an Enemy_ prefix.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

public class EndlessPool : MonoBehaviour
{

    string enemyName;
    PrefabPool prefabPool;
    SpawnPool pool;
    GameObject _Obj;
    int i;
    // Use this for initialization
    void Start()
    {
        if (ParameterManager.nowLevelId == -1)
        {
            pool = GetComponent<SpawnPool>();
            i = 0;
            foreach (KeyValuePair<int, EnemyJson> val in ParameterManager.enemydatas)
            {
                enemyName = val.Value.enemyName;
                if (enemyName.Contains("Baoxiang"))             //添加所有的敌人类型
                    PoolAddObject("Enemy/" + enemyName, false, 0, false, true, 30, 20);
                else
                    PoolAddObject("Enemy/Enemy_" + enemyName, false, 0, false, true, 30, 20);
            }
        }
    }
    private void PoolAddObject(string objName, bool limitIns, int limitAmount, bool limitFiFO, bool cullDespawned, int cullDelay, int cullMaxPerPass)
    {
        _Obj = Resources.Load("Prefabs/" + objName) as GameObject;
        prefabPool = new PrefabPool(_Obj.transform);
        // Nothing is preloaded; despawned instances above zero may be culled after cullDelay, at
        // most cullMaxPerPass per pass, which Start sets to 30 and 20.
        prefabPool.preloadAmount = 0;
        prefabPool.limitInstances = limitIns;
        prefabPool.limitAmount = limitAmount;
        prefabPool.limitFIFO = limitFiFO;
        prefabPool.cullDespawned = cullDespawned;
        prefabPool.cullAbove = 0;
        prefabPool.cullDelay = cullDelay;
        prefabPool.cullMaxPerPass = cullMaxPerPass;
        pool._perPrefabPoolOptions.Add(prefabPool);
        // i counts the options added here, so indexing with it reaches the entry just appended
        // only while the list held none before Start.
        pool.CreatePrefabPool(pool._perPrefabPoolOptions[i]);
        i++;
    }
}
