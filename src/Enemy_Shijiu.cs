/*
 * A flying enemy that starts at a random height between 1.5 and 3 and flies left to a random stop
 * point, endPos, between 1.5 and 2.5. Once it is left of x = 5 it attacks. Each "gongji" event
 * fires a bullet of power from zui. The bullet name is public and set per prefab. Death tweens the
 * enemy down to y = -2.5 while "siwang" plays, and that animation's event despawns it and records
 * a kill with id 9.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Shijiu : EnemyData
{
    public string bulletName;

    public Transform zui;

    private float endPos;
    private static GameObject _Obj;

    public override void OnEnable()
    {
        base.OnEnable();

        _Pos = me.position;
        _Pos.y = Random.Range(1.5f, 3f);
        me.position = _Pos;

        endPos = Random.Range(1.5f, 2.5f);

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            ToMove();
        }
    }



    public override void EnemyMove()
    {
        if (isDespawn && skeletAnim.timeScale != 0f)
        {
            // Flying left stops at endPos, but the attack already begins below x = 5. With endPos
            // = 2, at x = 3 it still flies and attacks, and at x = 2 or less it only attacks.
            if (transform.position.x > endPos)
            {
                transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
            }
            if (transform.position.x > 5f)
            {
                ToMove();
            }
            else
            {
                ToAttack(true);
            }
        }
    }
    void AddBullet()
    {
        // _Obj is static, so the prefab is loaded and its pool made once for all instances. The
        // options entry at index prefabPools.Count is the one just added while the options list
        // and the created pools stay the same length.
        if (_Obj == null)
        {
            _Obj = Resources.Load("Prefabs/Enemy/" + bulletName) as GameObject;
            PrefabPool _prefabPool = new PrefabPool(_Obj.transform);
            bulletPool._perPrefabPoolOptions.Add(_prefabPool);
            bulletPool.CreatePrefabPool(bulletPool._perPrefabPoolOptions[bulletPool.prefabPools.Count]);
        }
    }
    public override void ToDeath()
    {
        base.ToDeath();

        // The fall and the "siwang" animation run together, and despawning waits for the
        // animation's event.
        iTween.MoveTo(gameObject, iTween.Hash("y", -2.5f, "speed", 5, "easeType", iTween.EaseType.linear));
        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Despawn()
    {
        // The kill is counted when the enemy returns to the pool.
        AchievementController.GetInistance().SetEnemyKillNum(9);
        spawnPool.Despawn(transform);
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("gongji"))
        {
            EnemyBulletSpawn.SpwanBullet(bulletName, zui.position, power);
        }
        else if (state.ToString().Equals("siwang"))
        {
            Despawn();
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
}
