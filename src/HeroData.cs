/*
 * Drives one hero's combat hooks. Awake finds the parent SpineController and caches shared effect
 * prefabs. Start then reads the hero's speed, force, mode, cost and Chinese name from
 * ParameterManager by heroID and subscribes StartShoot and StopShoot to ShootController's attack
 * and stand events. StartJinengShoot spends skill points and launches the subclass's JinengShoot
 * coroutine; isPlaying blocks a second cast until StopJinengShoot clears it. A trigger tagged Geji
 * multiplies this hero's entry in ParameterManager.modeFactor by 1.5, and FixedUpdate counts that
 * buff down and restores the saved factor.
 */
using UnityEngine;
using System.Collections;

public abstract class HeroData : MonoBehaviour{
    [HideInInspector]
    public SpineController control; //英雄动作控制器
    [HideInInspector]
    public float attackSpeed; //英雄的攻击速度
    [HideInInspector]
    public float powerForce; //攻击力放大倍率
    [HideInInspector]
    public ShootController shoot; //攻击控制器
    [HideInInspector]
    public float skillBuffTime; //技能Buff时间
    /// <summary>
    /// Holds the modeFactor value from before the 1.5 multiplier, so GetPowerFactor can put it
    /// back; every SetPowerFactor call overwrites it.
    /// </summary>
    [HideInInspector]
    public float _Factor; //备份被嘎唧buff削减的爆发力放大倍率
    [HideInInspector]
    public int cost; //技能的花费
    [HideInInspector]
    public bool skillBuff; //嘎唧技能是否存在buff
    [HideInInspector]
    public SkillCD skillCD; //技能CD
    [HideInInspector]
    public AttackMode mode; //职业切换
    [HideInInspector]
    public bool isPlaying; //技能是否在播放
    [HideInInspector]
    public Transform me; //自身

    public SkeletonAnimation anim; //自身spine动画
    public int heroID;  //英雄的ID

    private GameObject gejiBuff; //嘎唧技能的Buff对象
    private string heroNameCN; //英雄的中文名称，方便计算时写入中文
    private Vector3 skillEffectPos;

    /// <summary>
    /// These static fields are shared by every HeroData instance, so the prefabs are loaded once
    /// and only one skill head object is kept at a time across all heroes.
    /// </summary>
    private static GameObject _SkillHead; //记录每个英雄的头上按键对象
    private static GameObject skillEffect; //记录英雄技能特效
    private static GameObject buff_Geji_yinfu;
    public static AudioSource skillVoicePlayer;

    public abstract IEnumerator JinengShoot(); //继承后的技能Shoot
    
    public virtual void Awake()
    {
        me = this.transform;
        control = this.transform.parent.GetComponent<SpineController>();
        // The skill effect spot is fixed here from the parent's position, 0.7 above it at z 2.5,
        // so later movement of the parent does not change it.
        skillEffectPos = control.transform.position;
        skillEffectPos.y += 0.7f;
        skillEffectPos.z = 2.5f;
        isPlaying = false;

        _SkillHead = null;

        //赋予技能Buff的特效
        if(buff_Geji_yinfu == null)
        {
            buff_Geji_yinfu = Resources.Load("Prefabs/Effect/Buff_Geji_yinfu") as GameObject;
        }
        //赋予技能的特效
        if (skillEffect == null)
        {
            skillEffect = Resources.Load("Prefabs/SkillEffect/Tongyong_dazhaoqianyao") as GameObject;
        }
    }
    
    public virtual void Start()
    {
        //获取到英雄的各项数值，攻击速度
        attackSpeed = ParameterManager.heroAttribute[heroID].speed / 100f;
        anim.timeScale = attackSpeed;
        //获取该英雄的默认模式的爆发力系数
        powerForce = ParameterManager.HeroModeForce(heroID);
        //负责改变英雄爆发力系数
        mode = ParameterManager.heroMessage[heroID].mode; 
        cost = ParameterManager.heroAttribute[heroID].cost;
        heroNameCN = ParameterManager.heroMessage[heroID].heroNameCN;
        //获取英雄攻击控制器
        shoot = ShootController.instance;
        // Because every hero subscribes here, all heroes in the scene start and stop attacking
        // together when ShootController raises attack or stand.
        shoot.attack += new ShootController.AttackDelegate(this.StartShoot);
        shoot.stand += new ShootController.StandDelegate(this.StopShoot);
    }
    /// <summary>
    /// Buff计时
    /// </summary>
    private void FixedUpdate()
    {
        if (skillBuff)
        {
            //技能开始或结束时改写了爆发力系数，以改写后的值为准重新加成（结束Buff时还原为它）
            if (ParameterManager.modeFactor[heroID] != _Factor * 1.5f)
            {
                SetPowerFactor();
            }
            // While Geji hits keep resetting skillBuffTime to 3, the buff lasts; with no new hit
            // it ends about three seconds after the last one.
            skillBuffTime -= Time.deltaTime;
            if (skillBuffTime <= 0)
            {
                GetPowerFactor();
            }
        }
    }
    /// <summary>
    /// 嘎唧碰撞检测，有嘎唧Buff的英雄可以增加爆发力
    /// </summary>
    /// <param name="col"></param>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag.Equals("Geji"))
        {
            //增加一次爆发力后不重复增加
            if(!skillBuff)
            {
                skillBuff = true;
                SetPowerFactor();
            }
            //重新计时
            skillBuffTime = 3f;
        }
    }
    /// <summary>
    /// 英雄开启Shoot攻击
    /// </summary>
    public void StartShoot()
    {
        control.ToAttack();
    }
    /// <summary>
    /// 英雄停止Shoot攻击
    /// </summary>
    public void StopShoot()
    {
        control.ToStand();
    }
    /// <summary>
    /// 开启技能Shoot攻击
    /// </summary>
    public void StartJinengShoot()
    {
        //if技能点大于该技能的花费，释放技能
        if (!isPlaying)
        {
            // The cost check allows spending down to exactly zero: with 3 points and cost 3 the
            // skill fires and leaves 0. With too few points nothing happens and no warning is
            // shown.
            if (ParameterManager.skillPoint - cost >= 0)
            {
                // isPlaying stays true until StopJinengShoot runs, so later calls only show the
                // in-progress warning.
                isPlaying = true;
                ParameterManager.skillPoint -= cost;

                //英雄的专属语音
                SoundManager.instance.PlayHeroVoice(heroID);

                //播放技能大招特效
                Instantiate(skillEffect, skillEffectPos, Quaternion.identity);
                //技能对应CD开始
                StartCoroutine(JinengShoot());
                skillCD.UseIt();
                //播放技能动作
                control.ToSkill();

                CustomCount.instance.setType(heroNameCN + "使用技能");
                CountlyManager.Emit(heroNameCN + "使用技能", 1);

                //每个技能在新一次创建后都应该消除前一个graphic
                if ((_SkillHead != null))
                {
                    Destroy(_SkillHead);
                }
                // The head effect prefab path is built from the hero's English name followed by
                // SkillEffect.
                _SkillHead = Instantiate(Resources.Load("Prefabs/SkillEffect/" + ParameterManager.heroAttribute[heroID].heroName + "SkillEffect")) as GameObject;

            }
        }
        else
        {
            FloatingWindowManager.GetInistance().SpawnWarnning("技能正在释放中…");
        }
    }
    /// <summary>
    /// 停止技能Shoot攻击（基类的默认操作）
    /// </summary>
    public virtual void StopJinengShoot()
    {
        // StopAllCoroutines ends JinengShoot together with any other coroutine running on this
        // component.
        StopAllCoroutines();
        StopShoot();
        isPlaying = false;
    }
    /// <summary>
    /// 嘎唧技能使场上英雄的部分属性加成（爆发力，攻击力）
    /// </summary>
    public void SetPowerFactor()
    {
        // The current value is saved before multiplying, so a second call compounds on the raised
        // value: 2 becomes 3 with 2 saved, then 3 becomes 4.5 with 3 saved.
        _Factor = ParameterManager.modeFactor[heroID];
        ParameterManager.modeFactor[heroID] *= 1.5f;

        // The note effect is created once per buff at the parent's position, and only
        // GetPowerFactor removes it.
        if(gejiBuff == null)
        {
             gejiBuff = (GameObject)Instantiate(buff_Geji_yinfu, me.parent.position, Quaternion.identity);
        }
    }
    /// <summary>
    /// 获取嘎唧技能Buff的重置属性
    /// </summary>
    public void GetPowerFactor()
    {
        skillBuff = false;
        ParameterManager.modeFactor[heroID] = _Factor;

        if(gejiBuff != null)
        {
            Destroy(gejiBuff);
            gejiBuff = null;
        }
    }
}
