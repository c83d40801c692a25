/*
 * A flying enemy that starts at a random height between 1 and 3 and flies left to a random stop
 * point, endPos, between 0.5 and 2. Once it is left of x = 5 it attacks. Each "gongji" event fires
 * a bullet of power from the zui transform. Death tweens it down to y = -2.5 while "siwang" plays,
 * and that animation's event despawns it and records a kill with id 5. _Obj is static, so any
 * prefab loaded in AddBullet is shared by every instance.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Huolong : EnemyData
{
    string bulletName = "Bullet_Huolong_huoqiu";

    public Transform zui;

    private float endPos;
    private static GameObject _Obj;

    public override void OnEnable()
    {
        base.OnEnable();

        _Pos = me.position;
        _Pos.y = Random.Range(1f, 3f);
        me.position = _Pos;

        endPos = Random.Range(0.5f, 2f);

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
        // Nothing moves while the enemy is no longer active or its skeleton is frozen with a time
        // scale of 0.
        if (isDespawn && skeletAnim.timeScale != 0f)
        {
            if (transform.position.x > endPos)
            {
                transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
            }
            // Movement and attack overlap. With endPos = 1.2, at x = 4 it still flies and already
            // attacks, and at x = 1.2 or less it only attacks.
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
        // The prefab is loaded once for all instances. Its new PrefabPool is appended to the
        // options, and the options entry at index prefabPools.Count is created, which is the
        // newest entry while the two lists stay the same length.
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

        iTween.MoveTo(gameObject, iTween.Hash("y", -2.5f, "speed", 5, "easeType", iTween.EaseType.linear));
        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Despawn()
    {
		// The kill is recorded when the enemy despawns, which here follows the "siwang" event.
		AchievementController.GetInistance ().SetEnemyKillNum (5);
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
