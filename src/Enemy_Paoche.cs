/*
 * A ground enemy that advances to a random stop point, endPos, between 0.5 and 6, then attacks.
 * Each "gongji" event fires a stone of power from zui, and the "siwang" event returns the enemy to
 * the pool and records a kill with id 7.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Paoche : EnemyData
{
    string bulletName = "Bullet_Toushi_shitou";

    public Transform zui;

    private float endPos;
    private static GameObject _Obj;

    public override void OnEnable()
    {
        base.OnEnable();

        endPos = Random.Range(0.5f, 6f);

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
            // Movement and attack exclude each other here. With endPos = 3.0, at x = 3.4 it steps
            // left and stays in the move animation, and at x = 2.99 it only attacks.
            if (transform.position.x > endPos)
            {
                transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
                ToMove();
            }
            else
            {
                ToAttack(true);
            }
        }
    }
    public override void ToDeath()
    {
        base.ToDeath();

        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Despawn()
    {
        // The kill is recorded at despawn, which follows the "siwang" animation.
        AchievementController.GetInistance().SetEnemyKillNum(7);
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
