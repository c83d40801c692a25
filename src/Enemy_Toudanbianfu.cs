/*
 * A bat that carries a bomb, starts at a random height between 1.5 and 3 and flies left until it
 * passes a random stop point, endPos, between -4 and -2. There it attacks once. The "gongji" event
 * drops the bomb from jiao, stops counting the bat as active, turns its collider off and switches
 * to "yidong_wuzhadan". FixedUpdate then flies it up and to the left until x < -10, where it
 * returns to its pool. bianfuxiaodi chooses the pool and the start point. While isShimoheidong is
 * set, it is pulled toward heidongPos.
 */
using UnityEngine;
using PathologicalGames;
using LitJson;

public class Enemy_Toudanbianfu : EnemyData
{
    string bulletName = "Bullet_Toudan_zhadan";

    public Transform jiao;

    public bool bianfuxiaodi;

    private float endPos;
    private static GameObject _Obj;

    /// <summary>
    /// This vector is not normalized, so the escape speed is about 1.41 × 4 × moveSpeed. For
    /// example, with moveSpeed 1 that is about 5.66 units per second, moving diagonally up and to
    /// the left.
    /// </summary>
    Vector2 left = new Vector2(-1, 1);

    bool isAttack;

    Vector3 heidongPos;

    public override void Start()
    {
        base.Start();
        bulletPool = ParameterManager.bulletPool;

        // heidongPos is picked once, in Start. Its x and y are random in [-0.5, 0.5] and its z
        // comes from the start position, and the same point is used on every reuse.
        heidongPos = transform.position;
        heidongPos.x = Random.Range(-0.5f, 0.5f);
        heidongPos.y = Random.Range(-0.5f, 0.5f);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        isAttack = false;

        // Normal bats start at the shared spawnPos and use spawnPool; bianfuxiaodi bats keep their
        // own position and go back to bulletPool.
        if (!bianfuxiaodi)
        {
            _Pos = ParameterManager.spawnPos;
        }
        else
        {
            _Pos = me.position;
        }
        _Pos.y = Random.Range(1.5f, 3f);
        me.position = _Pos;

        endPos = Random.Range(-4f, -2f);

        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            ToMove();
        }
    }

    void FixedUpdate()
    {
        // The escape flight needs both conditions, because the drop clears isDespawn and the
        // attack sets isAttack. Only otherwise does the pull toward heidongPos apply.
        if (!isDespawn && isAttack)
        {
            transform.Translate(left * moveSpeed * 4 * Time.deltaTime);
            if (transform.position.x < -10f)
            {
                if (!bianfuxiaodi)
                {
                    spawnPool.Despawn(transform);
                }
                else
                {
                    bulletPool.Despawn(transform);
                }
            }
        }
        else if(ParameterManager.isShimoheidong)
        {
            transform.position = Vector3.MoveTowards(transform.position, heidongPos, 3 * Time.deltaTime);
        }
    }
    /// <summary>
    /// The base ToMove is not called. The animation is only set when it is not already playing, so
    /// repeated calls do not restart the loop.
    /// </summary>
    public override void ToMove()
    {
        if (!skeletAnim.state.ToString().Equals("yidong_youzhadan"))
            skeletAnim.state.SetAnimation(0, "yidong_youzhadan", true);
    }

    public override void EnemyMove()
    {
        if (skeletAnim.timeScale != 0f && !ParameterManager.isShimoheidong)
        {
            transform.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);

            // isAttack makes the attack happen once per trip; it is reset on each enable.
            if (transform.position.x < endPos && !isAttack)
            {
                isAttack = true;
                ToAttack(false);
            }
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
        AchievementController.GetInistance().SetEnemyKillNum(10);
        // The pool matches the one used when the bat was spawned.
        if (!bianfuxiaodi)
        {
            spawnPool.Despawn(transform);
        }
        else
        {
            bulletPool.Despawn(transform);
        }
    }

    public override void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (state.ToString().Equals("gongji"))
        {
            EnemyBulletSpawn.SpwanBullet(bulletName, jiao.position, power);

            isDespawn = false;
            collider2D.enabled = false;

            skeletAnim.state.SetAnimation(0, "yidong_wuzhadan", true);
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
