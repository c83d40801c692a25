/*
 * Tutorial enemy whose EnemyMove does nothing. Touching the player costs the power stored for its
 * enemyID. Death spawns a Boom_huoguanguanwu effect from the bullet pool and plays siwang, and the
 * Spine event of that animation destroys the object instead of returning it to a pool.
 */
using UnityEngine;

public class Teach_Huojianbing : EnemyData 
{
    private string bulletName = "Boom_huoguanguanwu";

    public override void Start()
    {
        base.Start();
        bulletPool = ParameterManager.bulletPool;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            base.ToMove();
        }
    }

    public override void EnemyMove()
    {

    }

    public override void PlayerTrigger()
    {
        isDespawn = false;
        isPlayerTrigger = true;
        // Reads power from ParameterManager.enemydatas by enemyID rather than from base.power.
        ParameterManager.SetPlayerHealth(-ParameterManager.enemydatas[enemyID].power);
        ToDeath();
    }

    public override void QieziTrigger()
    {

    }

    public override void ToDeath()
    {
        // The collider is turned off first, so nothing collides with this enemy while siwang
        // plays.
        collider2D.enabled = false;
        SoundManager.instance.PlayOneShot(deathSE);
        isDespawn = false;
        bulletPool.Spawn(bulletName, me.position, Quaternion.identity);
        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Despawn()
    {
        Object.Destroy(gameObject);
    }

    public override void ScoreAndGold()
    {

    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("siwang"))
        {
            Despawn();
        }
    }
}
