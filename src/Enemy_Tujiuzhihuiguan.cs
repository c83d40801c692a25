/*
 * A commander enemy that walks left to x = 7, then loops "dageda" and starts waves that repeat
 * every 15 seconds. Each wave picks one of three paths at random, publishes it in the static
 * pathID and spawns five minions from bulletPool at x = 10.5, half a second apart. Death cancels
 * further waves, records SetEnemyOther(5), plays "siwang" and tweens the body to y = -3.5, and
 * onComplete calls Despawn. OnDisable cancels the waves and stops the spawning coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using LitJson;

public class Enemy_Tujiuzhihuiguan : EnemyData
{
    string bulletName = "Enemy_Tujiuxiaodi";

    bool isSpwan;
    Vector3 spawnPos;
    int spawnNum;

    static GameObject _Obj;

    //Waypoints   检查点，路程
    Vector3[] path1 = { new Vector3(11, 0, -1), new Vector3(7, -2.5f, -1), new Vector3(3, 0, -1), new Vector3(-1, -2.5f, -1), new Vector3(-5, 0, -1), new Vector3(-9, -2.5f, -1) };
    Vector3[] path2 = { new Vector3(11, 0, -1), new Vector3(3, -2.5f, -1), new Vector3(0, 0, -1), new Vector3(3, 2.5f, -1), new Vector3(6, 0, -1), new Vector3(3, -2.5f, -1), new Vector3(-9, -2.5f, -1) };
    Vector3[] path3 = { new Vector3(11, 0, -1), new Vector3(7, -2.5f, -1), new Vector3(5, 10, -1), new Vector3(0, 2, -1), new Vector3(-9, -2.5f, -1) };

    /// <summary>
    /// All three paths run from (11, 0, -1) to (-9, -2.5, -1) and differ in the points between.
    /// pathID is static, so the latest wave from any commander sets the path that newly enabled
    /// minions read.
    /// </summary>
    public static Vector3[] pathID;

    List<Vector3[]> paths = new List<Vector3[]>();

    public override void Start()
    {
        base.Start();

        paths.Add(path1);
        paths.Add(path2);
        paths.Add(path3);

        bulletPool = ParameterManager.bulletPool;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        isSpwan = false;

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            ToMove();
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();

        CancelInvoke("Spwan");
        StopAllCoroutines();
    }

    public override void EnemyMove()
    {
        if (isDespawn && skeletAnim.timeScale != 0f)
        {
            if (transform.position.x > 7f)
            {
                transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
            }
            else
            {
                if (!skeletAnim.state.ToString().Equals("dageda"))
                {
                    skeletAnim.state.SetAnimation(0, "dageda", true);
                }
                // isSpwan is set by Spwan and cleared on each enable, so once the first wave has
                // run, later calls do not schedule more repeats.
                if (!isSpwan)
                {
                    InvokeRepeating("Spwan", 0, 15f);
                }
            }
        }
    }

    void Spwan()
    {
        isSpwan = true;
        spawnPos = me.position;
        spawnNum = 5;

        // The integer Random.Range excludes paths.Count, so the index is 0, 1 or 2.
        pathID = paths[Random.Range(0, paths.Count)];
        StartCoroutine(SpwanTujiu());
    }
    /// <summary>
    /// Each run spawns one minion, lowers the count, waits 0.5 seconds and starts a fresh
    /// coroutine. Starting from 5, minions appear at 0, 0.5, 1.0, 1.5 and 2.0 seconds, and the run
    /// with a count of 0 ends the chain.
    /// </summary>
    IEnumerator SpwanTujiu()
    {
        if (spawnNum > 0)
        {
            // Only x is fixed; y and z come from the commander's position when the wave started.
            spawnPos.x = 10.5f;
            bulletPool.Spawn(bulletName, spawnPos, Quaternion.identity);
            spawnNum -= 1;
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(SpwanTujiu());
        }
    }

    public override void PlayerTrigger()
    {
        if (ParameterManager.isJisiDun)
            ToDeath();
    }

    public override void QieziTrigger()
    {

    }
    public override void ToDeath()
    {
        base.ToDeath();

        AchievementController.GetInistance().SetEnemyOther(5);

        iTween.MoveTo(gameObject, iTween.Hash("y", -3.5f, "speed", 5, "easeType", iTween.EaseType.linear, "onComplete", "Despawn"));
        skeletAnim.state.SetAnimation(0, "siwang", false);

        // This only stops new waves. A wave that has already started keeps spawning until
        // OnDisable stops the coroutines.
        CancelInvoke("Spwan");
    }

    public override void Despawn()
    {
        spawnPool.Despawn(transform);
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The "zhuiluo" event switches to "siwang".
        if (state.ToString().Equals("zhuiluo"))
        {
            skeletAnim.state.SetAnimation(0, "siwang", false);
        }
    }
}
