/*
 * A minion that follows the path in the static Enemy_Tujiuzhihuiguan.pathID through iTween, at
 * twice moveSpeed, once enabled. Touching the player costs power and kills it. Death tweens it
 * down to y = -3, and the tween's onComplete calls Despawn, which records kill 14 and returns it
 * to bulletPool. While isShimoheidong is set, it drops its path tween and is pulled toward
 * heidongPos. After that, EnemyMove walks it left.
 */
using UnityEngine;
using LitJson;

public class Enemy_Tujiuxiaodi : EnemyData
{

    /// <summary>
    /// isMove records whether this script started a tween, so StopMove only stops the tween when
    /// there is one. isHeidong stays true once the minion has been pulled, until the next enable.
    /// </summary>
    bool isHeidong, isMove;

    Vector3 heidongPos;

    public override void Start()
    {
        base.Start();

        heidongPos = transform.position;
        heidongPos.x = Random.Range(-0.5f, 0.5f);
        heidongPos.y = Random.Range(-0.5f, 0.5f);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        isMove = false;
        isHeidong = false;

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            // The order matters: ToMove runs StopMove, which clears isMove, before StartMove
            // begins a new path tween. If pathID is still null, the minion gets no path tween.
            ToMove();
        }

        if (Enemy_Tujiuzhihuiguan.pathID != null)
        {
            StartMove();
        }
    }

    void FixedUpdate()
    {
        if (ParameterManager.isShimoheidong)
        {
            isHeidong = true;

            // The path tween is only stopped while the minion is active, so a dying minion's fall
            // tween, which calls Despawn, keeps running.
            if (isDespawn)
            {
                iTween.Stop(gameObject);
            }

            transform.position = Vector3.MoveTowards(transform.position, heidongPos, 3 * Time.deltaTime);
        }
    }
    public override void ToMove()
    {
        base.ToMove();

        StopMove();
    }

    public override void PlayerTrigger()
    {
        isPlayerTrigger = true;
        ParameterManager.SetPlayerHealth(-power);
        ToDeath();
    }

    public override void QieziTrigger()
    {

    }

    public override void EnemyMove()
    {
        // This walk only runs after a pull has happened and ended; before that, the path tween
        // moves the minion.
        if (isDespawn && skeletAnim.timeScale != 0f && !ParameterManager.isShimoheidong && isHeidong)
        {
            me.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
        }
    }

    public override void Despawn()
    {
        AchievementController.GetInistance().SetEnemyKillNum(14);

        bulletPool.Despawn(transform);
    }

    public override void ToDeath()
    {
        base.ToDeath();

        StartDeath();

        skeletAnim.state.SetAnimation(0, "siwang", false);
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

    }

    void StartMove()
    {
        isMove = true;
        // pathID is read when the minion is enabled, so each minion follows the path that was
        // chosen most recently.
        iTween.MoveTo(gameObject, iTween.Hash("path", Enemy_Tujiuzhihuiguan.pathID, "speed", moveSpeed * 2, "easeType", iTween.EaseType.linear));
    }
    void StartDeath()
    {
        isMove = true;
        // When the fall ends, onComplete calls Despawn by message.
        iTween.MoveTo(gameObject, iTween.Hash("y", -3, "speed", 5, "easeType", iTween.EaseType.linear, "onComplete", "Despawn"));
    }

    void StopMove()
    {
        if (isMove)
        {
            isMove = false;
            iTween.Stop(gameObject);
        }
    }
}
