/*
 * Flying enemy built on EnemyData. Each enable picks a random height bound and places the enemy at
 * that height, and EnemyMove then zigzags it left between plus and minus that bound. While
 * ParameterManager.isShimoheidong is set, the zigzag stops and FixedUpdate pulls the enemy toward
 * a random point near the origin instead. Touching the player costs health and starts the zibao
 * animation, whose Spine event sends the enemy back to spawnPool.
 */
using UnityEngine;

public class Enemy_Xiaoemo : EnemyData
{
    private float abs;
    private float _flySpeed;
    Vector3 heidongPos;

    //-----------Private-----------


    public Enemy_Xiaoemo()
        : base()
    {

    }


    public override void Start()
    {
        base.Start();
        heidongPos = me.position;
        // Keeps z from me.position but replaces x and y, so the target lies within 0.5 of the
        // origin on both axes; it is chosen only in Start, so a reused instance keeps the same
        // target.
        heidongPos.x = UnityEngine.Random.Range(-0.5f, 0.5f);
        heidongPos.y = UnityEngine.Random.Range(-0.5f, 0.5f);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // The vertical speed is three quarters of moveSpeed, so a moveSpeed of 4 gives 3;
        // EnemyMove flips its sign at each bound.
        _flySpeed = base.moveSpeed * 0.75f;
        abs = UnityEngine.Random.Range(1f, 3f);
        _Pos = base.me.position;
        _Pos.y = abs;
        base.me.position = _Pos;
        if (base.isFirst)
        {
            base.isFirst = false;
            return;
        }
        else
        {
            base.ToMove();
        }
    }

    void FixedUpdate()
    {
        if (ParameterManager.isShimoheidong)
        {
            // MoveTowards never overshoots heidongPos and covers up to 3 units per second, and
            // EnemyMove stays idle while the same flag is set, so the two motions never mix.
            me.position = Vector3.MoveTowards(me.position, heidongPos, 3 * Time.deltaTime);
        }
    }

    public override void PlayerTrigger()
    {
        base.isPlayerTrigger = true;
        ParameterManager.SetPlayerHealth(-base.power);
        ToDeath();
    }

    public override void QieziTrigger()
    {

    }

    public override void EnemyMove()
    {
        if (base.isDespawn && base.skeletAnim.timeScale != 0f && !ParameterManager.isShimoheidong)
        {
            me.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
            me.Translate(Vector3.up * _flySpeed * jiansuSpeed * Time.deltaTime);
            // With a positive _flySpeed and a start at y = abs, the first step overshoots, flips
            // the direction downward and snaps y back to abs.
            if (me.position.y > abs)
            {
                _flySpeed = -_flySpeed;
                _Pos = me.position;
                _Pos.y = abs;
                me.position = _Pos;
            }
            else if (me.position.y < -abs)
            {
                _flySpeed = -_flySpeed;
                _Pos = me.position;
                _Pos.y = -abs;
                me.position = _Pos;
            }
        }
    }

    public override void Despawn()
    {
        AchievementController.GetInistance().SetEnemyKillNum(4);
        base.spawnPool.Despawn(base.me);
    }

    public override void ToDeath()
    {
        base.ToDeath();
        base.skeletAnim.state.SetAnimation(0, "zibao", false);
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("zibao"))
        {
            Despawn();
        }
    }
}
