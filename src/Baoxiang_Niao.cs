using UnityEngine;
using Spine;
using PathologicalGames;

/// <summary>
/// Boss黑鸟的实体类
/// </summary>
public class Baoxiang_Niao : EnemyData
{
    /// <summary>
    /// Flying chest bird. When killed, it turns around and flees right, drops its gold bag and
    /// despawns once past x 15.
    /// </summary>
    GameObject jinbidai; //金币袋子对象
    GameObject _xiang; //袋子对象
    bool isRun; //是否展开翅膀飞行
    bool isdai; //是否动画播放达到飞行前状态
    Vector3 heidongPos; //黑洞造成的重置位置
    Vector3 daiPos;
    public override void Awake()
    {
        base.Awake();
        heidongPos = transform.position;
        // The black-hole target sits within ±0.5 of the origin. Only z is kept from the spawn
        // position.
        heidongPos.x = UnityEngine.Random.Range(-0.5f, 0.5f);
        heidongPos.y = UnityEngine.Random.Range(-0.5f, 0.5f);
        jinbidai = Resources.Load("Prefabs/Enemy/Jinbidai") as GameObject;
        daiPos = new Vector3(0.25f, -0.2f, 0.1f);
    }
    public override void OnEnable()
    {
        base.OnEnable();

        _Pos = me.position; //数值重置
        // Each spawn rises to a random height from 1.5 to 3.
        _Pos.y = UnityEngine.Random.Range(1.5f, 3f);
        me.position = _Pos;
        transform.eulerAngles = Vector3.zero;

        isRun = false;
        isdai = true;
        //判定是否第一次使用，调用后续移动，这样做是为了出现一个较长的延时.
        if (isFirst)
        {
            isFirst = false;
        }
        else
        {
            ToMove();
        }

        if (_xiang == null)
        {
            _xiang = Instantiate(jinbidai) as GameObject;
            _xiang.transform.SetParent(transform);
            _xiang.transform.localPosition = daiPos;
        }
    }
    public override void OnDisable()
    {
        base.OnDisable();
        // The bag is destroyed on disable, so OnEnable always makes a new one.
        Destroy(_xiang);
        _xiang = null;
    }
    void FixedUpdate()
    {
        //黑洞情况下运动，借鉴黑洞运动方式
        if (ParameterManager.isShimoheidong)
        {
            transform.position = Vector3.MoveTowards(transform.position, heidongPos, 3f * Time.deltaTime);
        }
        else
            //判定非暂停、跑动、并且IsRun成立
            if (skeletAnim.timeScale != 0)
            {
                if (isRun)
                {
                    // The flight speed is three times the walk speed. After ToDeath it faces 180°
                    // about y, so the local left points toward +x.
                    me.Translate(Vector3.left * moveSpeed * 3 * jiansuSpeed * Time.deltaTime);
                }
            }
        //当x>15消失
        if (me.position.x > 15)
        {
            Despawn();
        }
    }
    public override void PlayerTrigger()
    {

    }
    public override void QieziTrigger()
    {

    }
    /// <summary>
    /// 展开翅膀飞行
    /// </summary>
    public override void EnemyMove()
    {
        //判定是否位于x<0的情况下并且IsDai成立，使飞鸟放下包裹
        if (me.position.x < 0 && isdai && !skeletAnim.state.ToString().Equals("daizidiaoxia"))
        {
            isdai = false;
            skeletAnim.state.SetAnimation(0, "daizidiaoxia", false);
        }
        //判定是否在黑洞的情况下运动
        if (!ParameterManager.isShimoheidong)
        {
            me.Translate(Vector3.left * moveSpeed * jiansuSpeed * Time.deltaTime);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, heidongPos, 3f * Time.deltaTime);
        }
    }

    public override void Despawn()
    {
        //判定此时物件是否死亡，是则判定击杀敌人任务点数加成
        if (!isDespawn)
        {
            // Only a bird that was killed is counted here, once it has fled past x 15; ToDeath
            // clears isDespawn, while a bird that leaves alive still has it set.
            AchievementController.GetInistance().SetEnemyKillNum(0);
        }
        spawnPool.Despawn(transform);
    }
    /// <summary>
    /// 金钱计算
    /// </summary>
    public override void ScoreAndGold()
    {
        if (!isPlayerTrigger)
        {
            ParameterManager.SetGameScore(100);
            ParameterManager.SetComb(BattleControll.combo);
            //释放包裹变为物理作用
            _xiang.transform.SetParent(null);
            // Unparented and non-kinematic, the bag then falls under physics apart from the bird.
            _xiang.rigidbody2D.isKinematic = false;
        }
    }
    public override void ToDeath()
    {
        base.ToDeath();
        // isDespawn is cleared again after the base call, which has already cleared it, so the
        // fleeing bird can no longer be hit and Despawn counts it.
        isDespawn = false;
        isRun = true;
        skeletAnim.state.SetAnimation(0, "yidong", true);
        transform.eulerAngles = new Vector3(0, 180, 0);
    }

    /// <summary>
    /// Boss黑鸟Spine的Event事件
    /// </summary>
    /// <param name="state">调用状态</param>
    /// <param name="trackIndex"></param>
    /// <param name="e">事件</param>
    public override void Spine_Event(AnimationState state, int trackIndex, Spine.Event e)
    {
        //播放效果
        if (state.ToString().Equals("daizidiaoxia"))
        {
            isRun = true;
            _xiang.transform.localPosition = new Vector3(_xiang.transform.localPosition.x, _xiang.transform.localPosition.y, -_xiang.transform.localPosition.z);
            transform.eulerAngles = new Vector3(0, 180f, 0);
            skeletAnim.state.SetAnimation(0, "yidong", true);
        }
    }
}
