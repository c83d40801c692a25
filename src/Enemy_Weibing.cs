/*
 * An enemy that walks left. On player contact it attacks, and its "gongji" event costs the player
 * power and calls ToDeath. QieziTrigger instead spawns a punch effect and tweens it spinning to x
 * = 13, and the tween's onComplete calls ToDeath. Either way, ToDeath records kill 6 and plays
 * "siwang", and that animation's event despawns the enemy.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Weibing : EnemyData
{

    public ObjectRotate rotate;

    SpawnPool quanjiEffect;

    public override void Start()
    {
        base.Start();

        quanjiEffect = ParameterManager.superComboPool;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // The identity resets the child's rotation after the last launch.
        transform.GetChild(0).rotation = Quaternion.identity;

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            rotate.enabled = false;
            // On reuse, spinning is switched off and the spinner and its child go back to zero
            // angles.
            rotate.transform.eulerAngles = Vector3.zero;
            rotate.transform.GetChild(0).eulerAngles = Vector3.zero;
            ToMove();
        }
    }

    public override void EnemyMove()
    {
        if (isDespawn)
        {
            transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
        }
    }

    public override void PlayerTrigger()
    {
        // Clearing isDespawn stops EnemyMove, so the enemy holds its place while attacking.
        isDespawn = false;
        isPlayerTrigger = true;

        ToAttack(false);
    }

    public override void QieziTrigger()
    {
        RemoveDebuff();
        isDespawn = false;

        rotate.enabled = true;

        quanjiEffect.Spawn("House_Qieziquanji", transform.position, Quaternion.identity);

        // The exit height is a whole number from 2 to 19. When the tween ends, onComplete calls
        // ToDeath by message.
        iTween.MoveTo(gameObject, iTween.Hash("x", 13, "y", Random.Range(2, 20), "speed", 20, "easeType", iTween.EaseType.linear, "onComplete", "ToDeath"));
    }

    public override void Despawn()
    {
        spawnPool.Despawn(transform);
    }

    public override void ToDeath()
    {
        base.ToDeath();

        // Here the kill is counted in ToDeath, so it is recorded on both the attack path and the
        // launch path.
        AchievementController.GetInistance().SetEnemyKillNum(6);

        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("gongji"))
        {
            ParameterManager.SetPlayerHealth(-power);
            ToDeath();
        }
        else if (state.ToString().Equals("siwang"))
        {
            Despawn();
        }

    }
}
