/*
 * Base for damageable targets that are listed in ParameterManager.bossArray while enabled. Hero
 * attacks arriving through trigger enter, stay and exit are mapped to damage values and passed to
 * SetHealth, and Update calls ToDeath once healthPoint reaches zero. isDespawn is cleared on
 * enable and set by ToDeath; it stops further enter and exit hits and repeated death calls.
 * StartDotPower adds damage over time through InvokeRepeating, which OnDisable cancels.
 */
using UnityEngine;
using Spine;
using PathologicalGames;

public abstract class WeaknessData : MonoBehaviour
{
    [HideInInspector]
    public int healthPoint; //健康值
    [HideInInspector]
    public Transform me;
    [HideInInspector]
    public Vector3 _Pos; //储藏位置
    [HideInInspector]
    public bool isDespawn; //禁止重复调用，判定物件死亡时禁止受到伤害
    [HideInInspector]
    public int dotPower; //dot伤害
    [HideInInspector]
    public int invokeNum; //dot次数
    [HideInInspector]
    public int powerMessage; //目标生命值正在减少的状态
    [HideInInspector]
    public float jiansuTime; //减速debuff时间
    [HideInInspector]
    public float zhuoshaoTime; //灼烧debuff时间
    [HideInInspector]
    public float _Time; //备份时间用于控制计时
    [HideInInspector]
    public float jiansuSpeed; //运动倍率
    [HideInInspector]
    public float _DotTime; //dot计时用
    [HideInInspector]
    public float _MonvTime; //雷神伤害计时用
    [HideInInspector]
    public float _RenouTime; //狂加农伤害计时用

    public virtual void Awake()
    {
        me = transform;
    }
    public virtual void OnEnable()
    {
        isDespawn = false;
        // Adding on enable and removing on disable keeps bossArray matched to the active targets,
        // and re-adds the object each time it is enabled again.
        ParameterManager.bossArray.Add(gameObject);
    }
    public virtual void OnDisable()
    {
        CancelInvoke("DotPower");
        ParameterManager.bossArray.Remove(gameObject);
    }
    public virtual void Update()
    {
        //当目标没有血量
        if (healthPoint <= 0 && !isDespawn)
        {
            ToDeath();
        }
    }
    /// <summary>
    /// 不同英雄在不同的敌人中的攻击方式
    /// </summary>
    /// <param name="col"></param>
    public void OnTriggerEnter2D(Collider2D col)
    {
        // The checks run in order and the first match wins, so a collider matching two rules deals
        // damage only once.
        if (!isDespawn)
        {
            //火枪手
            if (col.tag.Equals("Huoqiangshou"))
            {
                SetHealth(ParameterManager.HeroAttack(0, 1));
            }
            //炼金师
            else if (col.tag.Equals("Lianjinshi"))
            {
                //狂化队长连续撞击10次石头
                if (me.name.Equals("shitouTrigger"))
                {
                    AchievementController.GetInistance().SetEnemyOther(6);
                }
                SetHealth(ParameterManager.HeroAttack(1, 1));
            }
            //惊灵弓手
            else if (col.tag.Equals("Jinglinggongshou"))
            {
                SetHealth(ParameterManager.HeroAttack(3, 2));
            }
            //人偶
            else if (col.name.Contains("Renougongzhu_changqiang"))
            {
                SetHealth(ParameterManager.HeroAttack(4, 1));
            }
            //使魔召唤师
            else if (col.tag.Equals("Shimozhaohuanshi"))
            {
                SetHealth(ParameterManager.HeroAttack(5, 0));
            }
            //歌姬
            else if (col.tag.Equals("Geji"))
            {
                SetHealth(ParameterManager.HeroAttack(6, 2));
            }
            //猫娘
            else if (col.tag.Equals("Maoniang"))
            {
                SetHealth(ParameterManager.HeroAttack(7, 2));
            }
            else if (col.tag.Equals("Shandian"))
            {
                // Super combo damage comes from scData by index: 1 for Shandian and 3 for
                // Shitupao.
                SetHealth(ParameterManager.scData[1].power);
            }
            else if (col.tag.Equals("Shitupao"))
            {
                SetHealth(ParameterManager.scData[3].power);
            }
        }
    }
    /// <summary>
    /// 不同英雄在不同的敌人中的持续性攻击方式
    /// </summary>
    /// <param name="col"></param>
    public void OnTriggerStay2D(Collider2D col)
    {

        //魔女攻击某些特定目标
        if (col.tag.Equals("Monv"))
        {
            // _MonvTime grows by elapsed seconds while a Monv collider stays inside. After more
            // than 1 s one hit lands and the timer restarts, giving about one hit per second. Exit
            // does not reset it, so partial time carries over to the next contact.
            _MonvTime = (_MonvTime + 1f * Time.deltaTime);
            if (_MonvTime > 1f)
            {
                SetHealth(ParameterManager.HeroAttack(2, 0));
                AchievementController.GetInistance().SetMonvAttack(ParameterManager.HeroAttack(2, 0));
                _MonvTime = 0;
            }
        }
        //人偶的大招继续伤害敌人
        else if (col.name.Contains("Renougongzhu_Dazhao"))
        {
            _RenouTime = (_RenouTime + 1f * Time.deltaTime);
            // The same scheme with a 0.5 s threshold gives about two hits per second.
            if (_RenouTime > 0.5f)
            {
                SetHealth(ParameterManager.HeroAttack(4, 1));
                _RenouTime = 0;
            }
        }
    }
    /// <summary>
    /// 离开时造成额外伤害
    /// </summary>
    /// <param name="col"></param>
    public void OnTriggerExit2D(Collider2D col)
    {
        if (!isDespawn)
        {
            //离开造成额外伤害
            if (col.tag.Equals("Jisi"))
            {
                SetHealth(ParameterManager.HeroAttack(8, 1));
            }
        }
    }
    /// <summary>
    /// 减少健康值
    /// </summary>
    /// <param name="power"></param>
    public void SetHealth(int power)
    {
        // Range with int arguments returns 0 to 9, so 8 of the 10 outcomes deal plain power and 2
        // deal double; a power of 30 removes either 30 or 60.
        int baojiRandom = UnityEngine.Random.Range(0, 10);
        //获取到的随机数>=8时出现伤害暴击
        if (baojiRandom < 8)
        {
            powerMessage = power;
            healthPoint -= powerMessage;
            FloatingWindowManager.GetInistance().SpawnPower(powerMessage, me.position);
        }
        else
        {
            powerMessage = power * 2;
            healthPoint -= powerMessage;
            FloatingWindowManager.GetInistance().SpawnBaoji(powerMessage, me.position);
        }

        // The recorded maximum uses the final amount, which is doubled on a crit.
        AchievementController.GetInistance().SetMaxAttack(powerMessage);
    }
    /// <summary>
    /// 开启持续性伤害
    /// </summary>
    /// <param name="power"></param>
    /// <param name="num"></param>
    public void StartDotPower(int power, int num)
    {
        dotPower = power;
        invokeNum = num;
        // The first tick comes after 0.1 s and then every 0.9 s, so with num 3 the ticks fall at
        // 0.1, 1.0 and 1.9 s. Ticks bypass SetHealth, so they never crit or show numbers, and a
        // num of zero or less still deals one tick.
        InvokeRepeating("DotPower", 0.1f, 0.9f);
    }
    /// <summary>
    /// 持续性伤害次数计数
    /// </summary>
    public void DotPower()
    {
        healthPoint -= dotPower;
        invokeNum--;
        if (invokeNum <= 0)
        {
            CancelInvoke("DotPower");
        }
    }
    public virtual void ToDeath()
    {
        isDespawn = true;
    }
}
