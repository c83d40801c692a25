/*
 * Loads saved game data when the scene starts and, if JsonManager.JsonReader returns false, resets
 * each listed system to defaults and writes a new save. Start then marks loading as finished,
 * initialises parameters and the user, and fills three spawn pools taken from ParameterManager
 * with prefabs loaded from Resources. A coroutine moves to the main scene two seconds later.
 * InitPool and PoolAddObject share the pool and i fields, so i must be reset to 0 whenever pool is
 * switched.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// 游戏的初始化
/// </summary>
public class GameInits : MonoBehaviour
{
  //游戏数据存储文件
  private GameInfoManager infoManager;

  //暂存物体
  private GameObject _Obj;

  //子池
  private PrefabPool prefabPool;

  //对象池
  private SpawnPool pool;
  /// <summary>
  /// Index into the current pool's _perPrefabPoolOptions list; it is reset to 0 each time InitPool
  /// switches pool and goes up by one for each prefab added.
  /// </summary>
  private int i;

  //每个敌人的单位名称
  private string enemyName;

  private void Awake()
  {
    if (!JsonManager.JsonReader())
    {
      GameInfoManager.GetInstance().SetDefault();
      GoldStageController.SetDefault();
      PhysicalValue.SetDefault();
      HelperManager.GetInistance().SetDefault();
      AchievementSystem.setDefault();
      JsonManager.JsonWriter();
    }
  }

  private void Start()
  {
    // Runs again here, so the tutorial state is read from GameInfoManager whether or not Awake
    // reset it.
    HelperManager.GetInistance().SetDefault();
    CustomCount.instance.isloadfinish = true;
    Debug.Log(" syvaren init CustomCount finish");

    ParameterManager.InitData();
    RegistLogin.GetInstance().LoadUser();
    InitPool();

    // The scene change runs in a coroutine so it happens two seconds after Start instead of in the
    // same frame.
    StartCoroutine(LoadEnd());
  }

  //对象池，用Art文件里的资源创建
  private void InitPool() {
    // Called before the pool fields of ParameterManager are read below.
    ParameterManager.SetPool();

    pool = ParameterManager.floatingWindowPool;
    i = 0;
    //飘字对象
    PoolAddObject("Object/Floating_power", false, 0, false, true, 30, 10);
    PoolAddObject("Object/Floating_baoji", false, 0, false, true, 30, 10);
    // Capped at 5 instances; with limitFIFO on, the oldest instance is reused once the cap is
    // reached, and culling is off.
    PoolAddObject("Object/Floating_Message", true, 5, true, false, 0, 0);
    PoolAddObject("Object/Floating_Accomplish", false, 0, false, false, 0, 0);
    PoolAddObject("Object/WWWLoading", true, 1, true, false, 0, 0);
    //产出的池子
    pool = ParameterManager.goldPool;
    i = 0;
    //产出对象
    PoolAddObject("Object/GoldL",false,0,false,true,30,10);
    PoolAddObject("Object/GoldM",false,0,false,true,30,10);
    PoolAddObject("Object/GoldS",false,0,false,true,30,10);
    PoolAddObject("Object/Ring",false,0,false,true,30,10);
    PoolAddObject("Object/HealthItem",false,0,false,true,30,10);
    PoolAddObject("Object/ScoreFish",false,0,false,true,30,10);
    PoolAddObject("Object/ScoreLetter",false,0,false,true,30,10);
    //产出对象爆炸
    PoolAddObject("Effect/JinbiBaozha",true,5,true,false,0,0);
    //产出对象音效
    PoolAddObject("Object/GoldBaozhaSE",true,10,false,false,0,0);
    PoolAddObject("Object/GoldbengSE",true,10,false,false,0,0);

    //子弹和效果的池子
    pool = ParameterManager.bulletPool;
    i = 0;
    //池对象
    PoolAddObject("Effect/Boom_huoguanguanwu", false, 0, false, true, 20, 10);
    PoolAddObject("Effect/Boom_yanwu", false, 0, false, true, 20, 10);
    PoolAddObject("Effect/Enemy_Toudan_baozha",false,0,false,true,20,10);
    PoolAddObject("Enemy/Bullet_Toudan_zhadan", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Dijing_jian", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Feikongting_daodan", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Huolong_huoqiu", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Toushi_shitou", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Shijiu_putong", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Shijiu_rongyan", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Bullet_Shijiu_shamo", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Enemy_Tujiuxiaodi", false, 0, false, true, 20, 10);
    PoolAddObject("Enemy/Enemy_Bianfuxiaodi", false, 0, false, true, 20, 10);

  }
  
  private IEnumerator LoadEnd() {
    yield return new WaitForSeconds(2f);
    ParameterManager.GetonOffState();
    SceneManager.GetInistance().ToMain();
  }

  //池子添加物体
  private void PoolAddObject(string objName,bool limitIns,int limitAmount,bool limitFiFO,bool cullDespawned,int cullDelay,int cullMaxPerPass){
    // The path is "Prefabs/" plus objName, so "Object/GoldL" loads "Prefabs/Object/GoldL"; its
    // transform becomes the prefab of the new PrefabPool.
    _Obj = Resources.Load("Prefabs/" + objName) as GameObject;
    prefabPool = new PrefabPool(_Obj.transform);
    // Nothing is preloaded and cullAbove is 0, so when cullDespawned is on, any despawned instance
    // can be culled after cullDelay.
    prefabPool.preloadAmount=0;
    prefabPool.limitInstances=limitIns;
    prefabPool.limitAmount=limitAmount;
    prefabPool.limitFIFO=limitFiFO;
    prefabPool.cullDespawned=cullDespawned;
    prefabPool.cullAbove = 0;
    prefabPool.cullDelay = cullDelay;
    prefabPool.cullMaxPerPass = cullMaxPerPass;
    // The options are appended, and then the entry at index i is passed to CreatePrefabPool; i
    // then advances for the next prefab in the same pool.
    pool._perPrefabPoolOptions.Add(prefabPool);

    pool.CreatePrefabPool(pool._perPrefabPoolOptions[i]);
    i++;
  }


}
