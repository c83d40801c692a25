/*
 * Spawns one timed group of enemies. The owner calls StartSpawn every frame; outside time stop it
 * counts enemyTime down, spawns enemyNum units whenever it reaches 0, then reloads it with
 * enemyInterval. enemyTime starts at 0, so the first call spawns at once. Names containing Endless
 * instantiate a prefab from Resources instead of the pool, and pooled Enemy or Baoxiang units
 * other than GoldEnemy are handed the pool they came from.
 */
using UnityEngine;

public class EnemySpawnOfTime {

    public string enemyName;

    public float enemyInterval;

    private PathologicalGames.SpawnPool pool;

    private int enemyNum;

    private int i;

    private int j;

    private float enemyTime;

    private Vector3 enemyPos;

    private Vector3 deviation;

    private GameObject enemyMark;

    private Transform root;

    private Transform _Tran;


    public EnemySpawnOfTime(PathologicalGames.SpawnPool p, Vector3 pos, string name, float interval, int num) {
        enemyPos = pos;
        enemyName = name;
        enemyNum = num;
        enemyInterval = interval;
        pool = p;
    }

    //怪物间隔生成
    public void StartSpawn() {
        if (!ParameterManager.isTimeStop) {
            enemyTime -= Time.deltaTime;
            if (enemyTime <= 0) {
                enemyTime = enemyInterval;
                SpwanEnemy();
            }
        }
    }

    public void SpwanEnemy() {
        for (i = 0; i < enemyNum; i++) {
            //每次偏移
            deviation = new Vector3(Random.Range(0, 3f), 0, 0);
            if (enemyName.Contains("Endless")) {
                Object.Instantiate(Resources.Load("Prefabs/EnemySpawn/" + enemyName));
            }
            else {
                _Tran = pool.Spawn(enemyName, enemyPos + deviation, Quaternion.identity);
                if ((enemyName.Contains ("Enemy") || enemyName.Contains("Baoxiang")) && !enemyName.Contains ("GoldEnemy")) {
                    _Tran.GetComponent<EnemyData>().spawnPool = pool;
                }
            }
        }
    }

    public void SpwanEnemy(string str) {
        if (str.Contains("Enemy_Mark")) {
            if (root == null) {
                // BattleUI is looked up once and cached; the mark is placed at its position at
                // unit scale.
                root = GameObject.Find("BattleUI").transform;
            }
            enemyMark = Object.Instantiate(Resources.Load("Prefabs/Object/" + str)) as GameObject;
            enemyMark.transform.parent = root;
            enemyMark.transform.position = root.position;
            enemyMark.transform.localScale = Vector3.one;
        }
        else if (str.Contains("Endless")) {
            Object.Instantiate(Resources.Load("Prefabs/EnemySpawn/" + str));
        }
        else {
            _Tran = pool.Spawn (str, enemyPos, Quaternion.identity);
            if (str.Contains ("Enemy") || str.Contains("Baoxiang")) {
                if (!str.Contains ("GoldEnemy")) {
                    _Tran.GetComponent<EnemyData>().spawnPool = pool;
                }
            }
        }
    }
}
