/*
 * A miner that walks left with "wakuang" until it passes x = 0. There it turns around and plays
 * "baowu" once. When that animation's event arrives, it runs back to the right with "taopao" and
 * is despawned past x = 14. If it is killed before turning, its gold is halved and kill 16 is
 * recorded; after turning, its full gold is restored and kill 17 is recorded. The "siwang" events
 * despawn it.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Wakuangshouren : EnemyData
{
    bool isRun, isBaowu;

    private float _Speed;

    int _Gold;

    public override void Start()
    {
        base.Start();

        // The full gold is stored in Start, so each reuse, and the kill after turning, can restore
        // it after a halving.
        _Gold = goldNum;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        _Speed = 1f;

        isRun = true; isBaowu = false;

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            skeletAnim.state.SetAnimation(0, "wakuang", true);

            goldNum = _Gold;
        }
    }


    public override void PlayerTrigger()
    {
        isPlayerTrigger = true;
        ToDeath();
    }
    public override void QieziTrigger()
    {

    }

    public override void EnemyMove()
    {
        if (skeletAnim.timeScale != 0f && isRun)
        {
            me.Translate(Vector3.left * moveSpeed * _Speed * Time.deltaTime);
        }

        // Both isBaowu and the animation check keep the turn to once per trip; isBaowu is reset on
        // each enable.
        if (me.position.x < 0 && !isBaowu && !skeletAnim.state.ToString().Equals("baowu"))
        {
            isRun = false;
            isBaowu = true;

            skeletAnim.state.SetAnimation(0, "baowu", false);
            // Turning 180 degrees around y flips local left into world right, so the same
            // Translate then carries the miner back to the right.
            me.eulerAngles = new Vector3(0, 180, 0);
        }

        if (transform.position.x > 14f)
            Despawn();

    }

    public override void Despawn()
    {
        // isDespawn still set means escape, not a kill, so only a killed miner is counted here.
        if (!isDespawn)
        {
            AchievementController.GetInistance().SetEnemyKillNum(1);
        }
        spawnPool.Despawn(transform);
    }

    public override void ToDeath()
    {
        base.ToDeath();
        isRun = false;
        // Setting _Speed to 0 keeps the body still even if the "baowu" event sets isRun again
        // after death.
        _Speed = 0;

        if (!isBaowu)
        {
            // This is integer division, so for example 7 gold becomes 3.
            goldNum /= 2;
            skeletAnim.state.SetAnimation(0, "siwang_1", false);

            AchievementController.GetInistance().SetEnemyKillNum(16);
        }
        else
        {
            goldNum = _Gold;

            skeletAnim.state.SetAnimation(0, "siwang_2", false);

            AchievementController.GetInistance().SetEnemyKillNum(17);
        }
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("baowu"))
        {
            isRun = true;
            skeletAnim.state.SetAnimation(0, "taopao", true);
        }
        else if (state.ToString().Contains("siwang"))
        {
            Despawn();
        }
    }
}
