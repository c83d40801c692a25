/*
 * Base behaviour for pooled enemies. Awake reads the enemy's config row and splits its gold into
 * coin sizes. OnEnable rescales health and resets state each time the pool spawns the enemy.
 * Update moves it, starts its death or charmed walk, and copies the global time-stop flag onto the
 * Spine animation and iTween. Trigger callbacks turn hero attacks into SetHealth calls and start
 * timed slow, freeze, burn and charge effects, which run on InvokeRepeating and are cleared
 * together by RemoveDebuff. Death and charm both pay out through ScoreAndGold, and subclasses
 * supply movement, castle contact, Qiezi contact, despawning and Spine events.
 */
using UnityEngine;

public abstract class EnemyData : MonoBehaviour {

    //敌人ID
    public int enemyID;
    //死亡音效
    public int deathSE;
    //移动速度
    [HideInInspector]
    public float moveSpeed;
    //生命
    [HideInInspector]
    public int healthPoint;
    //血量
    [HideInInspector]
    public int maxHealthPoint;
    //进入城堡攻击力
    [HideInInspector]
    public int power;
    //显示伤害值
    [HideInInspector]
    public int powerMessage;
    //怪物死亡分数
    [HideInInspector]
    public int scoreNum;
    //怪物死亡金币
    [HideInInspector]
    public int goldNum;
    /// <summary>
    /// Kill credit passed to SetKillNum in ToDeath. OnEnable resets it to 100000 and only some hit
    /// sources overwrite it, so the last such hit before death decides it.
    /// </summary>
    [HideInInspector]
    public int heroKillID;
    //动画控制器
    [HideInInspector]
    public SkeletonAnimation skeletAnim;
    /// <summary>
    /// Pool this enemy came from, assigned by EnemySpawnOfTime after spawning rather than here.
    /// </summary>
    [HideInInspector]
    public PathologicalGames.SpawnPool spawnPool;
    //金币存放池
    [HideInInspector]
    public PathologicalGames.SpawnPool goldPool;
    //buff存放池
    [HideInInspector]
    public PathologicalGames.SpawnPool buffPool;
    //子弹池
    [HideInInspector]
    public PathologicalGames.SpawnPool bulletPool;
    /// <summary>
    /// True while the enemy is alive and reacts to hits. ToDeath and Meihuo clear it, which makes
    /// Update's main branch and every trigger handler skip the enemy, and OnEnable sets it again.
    /// </summary>
    [HideInInspector]
    public bool isDespawn;
    //是否可以碰撞
    [HideInInspector]
    public bool isPlayerTrigger;
    [HideInInspector]
    public bool isFirst;
    /// <summary>
    /// Cached transform, set in Awake.
    /// </summary>
    [HideInInspector]
    public Transform me;
    /// <summary>
    /// Scratch position for drop spawn points, reused by ScoreAndGold and Gold.
    /// </summary>
    [HideInInspector]
    public Vector3 _Pos;
    /// <summary>
    /// Seconds of slow or freeze left. Each one-second Jiansu call subtracts 0.5, so a value of 3
    /// lasts six calls.
    /// </summary>
    [HideInInspector]
    public float jiansuTime;
    /// <summary>
    /// Animation speed Update restores after time stop: 1 normally, 0.5 while slowed.
    /// </summary>
    [HideInInspector]
    public float jiansuSpeed;
    /// <summary>
    /// Config row fetched by enemyID in Awake; OnEnable reads its health again on every spawn.
    /// </summary>
    private EnemyJson data;
    /// <summary>
    /// Planned counts of large, medium and small coins. _GoldNum counts how many of each Gold has
    /// spawned so far and is reset in OnEnable.
    /// </summary>
    private int[] goldsNum;
    private int[] _GoldNum;
    /// <summary>
    /// Distance the enemy is pushed along +x on every SetHealth call.
    /// </summary>
    private float hitMove;
    private float zhuoshaoPower;
    /// <summary>
    /// Per-source contact timers for OnTriggerStay2D. Each resets only when its threshold is
    /// passed, so partial time carries over into the next contact.
    /// </summary>
    private float _RanshaoTime;
    private float _MonvTime;
    private float monvTime;
    private float _ZhuoshaoTime;
    private float _RenouTime;
    private float _GejiTime;
    private float _JisiTime;
    //着火Debuff
    private Transform debuff_zhuoshao;
    //冰冻Debuff
    private Transform debuff_bingdong;
    //冲能Debuff
    private Transform debuff_chongneng;
    //魔女集中Debuff
    private Transform debuff_monvjizhong;
    //魅惑Debuff
    private Transform debuff_meihuo;
    /// <summary>
    /// Charge stacks from Chongneng; CancelChongneng sets it back to 0.
    /// </summary>
    private int monvBoom;
    private int ringRandom;
    private int _LevelId;
    private int _StageId;
    //着火跟随
    private DebuffFollow zhuoshaoFollow;
    //冰冻跟随
    private DebuffFollow bingdongFollow;
    //冲能跟随
    private DebuffFollow chongnengFollow;
    //魔女集中跟随
    private DebuffFollow monvjizhongFollow;
    /// <summary>
    /// Set once the collider has been switched on for this spawn.
    /// </summary>
    private bool isInit;
    private bool isZhuoshao;
    /// <summary>
    /// Set by a slow hit; a later freeze hit freezes the enemy only while this is true.
    /// </summary>
    private bool isBingdong;
    private bool isMeihuo;
    /// <summary>
    /// Guards RemoveDebuff so its cleanup runs at most once per spawn.
    /// </summary>
    private bool isRemove;
    /// <summary>
    /// Animator of the ice effect, triggered to play its break when the freeze ends.
    /// </summary>
    private Animator bingsui;
    private MonvChongneng chongneng;
    private DebuffFollow[] meihuoFollow;
    private int enemyType;

    /// <summary>
    /// Runs once per pooled instance, so the level, stage and gold split are fixed at first
    /// creation; max health is worked out on each spawn in OnEnable, at the endless wave of then.
    /// </summary>
    public virtual void Awake() {
        //获取自身组件
        me = transform;
        //获取自身SkeletonAnimation组件
        skeletAnim = GetComponentInChildren<SkeletonAnimation>();
        data = ParameterManager.enemydatas[enemyID];
        _Pos = me.position;
        isFirst = true;
        _LevelId = ParameterManager.nowLevelId >= 0 ? ParameterManager.nowLevelId : 0;
        _StageId = ParameterManager.nowStageId >= 0 ? ParameterManager.nowStageId : 0;
        power = data.power;
        moveSpeed = data.speed;
        //怪物死亡分数
        scoreNum = data.score;
        //怪物死亡金币
        goldNum = data.gold;
        goldsNum = new int[3];
        //金币分类
        goldsNum[0] = goldNum / 100;
        goldsNum[1] = (goldNum - goldsNum[0] * 100) / 10;
        goldsNum[2] = goldNum - goldsNum[0] * 100 - goldsNum[1] * 10;
        enemyType = data.enemyType;
        // Enemies whose name contains JY are pushed back half as far per hit.
        if (name.Contains("JY")) {
            hitMove = 0.15f;
        }
        else {
            hitMove = 0.3f;
        }
        // Interval between Monv contact hits, fixed at Awake from the speed of hero 2 at that
        // time; a speed of 200 gives 0.5 s.
        monvTime = 1 / (ParameterManager.heroAttribute[2].speed / 100);
    }


    /// <summary>
    /// Runs once per instance, so the Spine event handler is subscribed only once however often the
    /// pool respawns the enemy.
    /// </summary>
    public virtual void Start () {
        //获取金币SpwanPool
        goldPool = ParameterManager.goldPool;
        //获取buffSpwanPool
        buffPool = ParameterManager.buffPool;
        //获取子弹SpwanPool
        bulletPool = ParameterManager.bulletPool;

        //使用spine动画
        skeletAnim.state.Event += Spine_Event;
    }


    public virtual void OnEnable() {
        maxHealthPoint = data.health;
        // Health scales with level and stage, then with the endless wave. Base 100 at level 2,
        // stage 0 becomes 400, and endless wave 5 adds half again for 600.
        maxHealthPoint = maxHealthPoint + (int)(maxHealthPoint * ((_LevelId * 1.5f) + (_StageId * 0.1f)));
        maxHealthPoint = maxHealthPoint + (int)(maxHealthPoint * (ParameterManager.endlessWave * 0.1f));
        //生命初始状态为最大状态
        healthPoint = maxHealthPoint;
        jiansuSpeed = 1f;
        monvBoom = 0;
        _GoldNum = new int[3];
        //碰撞框关闭
        GetComponent<Collider2D>().enabled = false;
        //自身朝向
        skeletAnim.transform.eulerAngles = Vector3.zero;
        meihuoFollow = new DebuffFollow[3];

        isInit = false;
        isZhuoshao = false;
        isBingdong = false;
        isMeihuo = false;
        isDespawn = true;
        isRemove = false;
        //是否可以碰撞
        isPlayerTrigger = false;
        heroKillID = 100000;

        // Registered in the shared enemy list while active; OnDisable removes it.
        ParameterManager.enemyArray.Add(gameObject);
    }


    public virtual void OnDisable() {
        // Stops any coin drip still running from ScoreAndGold, and resets animation speed and
        // iTween state for the next spawn.
        CancelInvoke("Gold");
        RemoveDebuff();
        skeletAnim.timeScale = 1;
        GetComponent<Collider2D>().enabled = false;
        iTween.Stop(gameObject);
        ParameterManager.enemyArray.Remove(gameObject);
    }

    public void Update() {
        if (isDespawn) {
            // Once health reaches 0 or below, effects are cleared at once. ToDeath waits until
            // time stop ends, and this check repeats every frame until it runs.
            if (healthPoint <= 0) {
                //碰撞框关闭
                GetComponent<Collider2D>().enabled = false;
                RemoveDebuff();
                //冲能满时死亡爆炸
                if (monvBoom > 2) {
                    buffPool.Spawn("Monv_Boom", me.position, Quaternion.identity);
                }
                if (!ParameterManager.isTimeStop) {
                    ToDeath();
                }
            }
            else {
                if (!ParameterManager.isTimeStop) {
                    EnemyMove();
                }
                if (me.position.x < 9 && !isInit) {
                    isInit = true;
                    GetComponent<Collider2D>().enabled = true;
                }
            }
        }
        else if (isMeihuo && debuff_bingdong == null) {
            if (!ParameterManager.isTimeStop) {
                //魅惑移动
                skeletAnim.transform.eulerAngles = new Vector3(0, 180, 0);
                me.Translate(Vector3.right * this.moveSpeed * 2 * Time.deltaTime);
                if (me.position.x > 14) {
                    Despawn();
                }
            }
        }

        //时间暂停动画暂停
        if (!ParameterManager.isTimeStop) {
            // Restores the animation speed after time stop (half while slowed), except while
            // frozen, which keeps timeScale at 0.
            if (skeletAnim.timeScale != jiansuSpeed && debuff_bingdong == null) {
                skeletAnim.timeScale = jiansuSpeed;
                iTween.Resume(gameObject);
            }
        }
        else {
            if (skeletAnim.timeScale != 0) {
                skeletAnim.timeScale = 0;
                iTween.Pause(gameObject);
            }
        }
    }


    //移动方法
    public virtual void ToMove() {
        // The state's text is compared with the animation name, so a call while it already plays
        // doesn't restart the loop.
        if (!skeletAnim.state.ToString().Equals("yidong")) {
            skeletAnim.state.SetAnimation(0, "yidong", true);
        }
    }
    //攻击方法
    public void ToAttack(bool flag) {
        // Never interrupts a death or an attack already playing; flag sets whether the attack
        // loops.
        if (!skeletAnim.state.ToString().Equals("siwang") && !skeletAnim.state.ToString().Equals("gongji")) {
            skeletAnim.state.SetAnimation(0, "gongji", flag);
        }
    }
    //碰撞检测
    private void OnTriggerEnter2D(Collider2D col) {
        // Two independent chains run per contact. The first picks one hit source by tag or name
        // and applies its damage or contact handler. The second checks the collider name for slow,
        // freeze or burn, so one collider can both hit and apply a status.
        if (isDespawn) {
            //火枪手
            if (col.tag.Equals("Huoqiangshou")) {
                SetHealth(ParameterManager.HeroAttack(0, 1));
                buffPool.Spawn("Enemy_Shouji", me.position, Quaternion.identity);
                heroKillID = 0;
            }
            //链金师
            else if (col.tag.Equals("Lianjinshi")) {
                if (name.Contains("ijing")) {
                    heroKillID = 1;
                }
                SetHealth(ParameterManager.HeroAttack(1, 1));
                buffPool.Spawn("Enemy_Shouji", me.position, Quaternion.identity);
            }
            //精灵弓手
            else if (col.tag.Equals("Jinglinggongshou")) {
                if (name.Contains("unbing")) {
                    heroKillID = 3;
                }
                SetHealth(ParameterManager.HeroAttack(3, 2));
                buffPool.Spawn("Enemy_Shouji", me.position, Quaternion.identity);
            }
            //人偶公主
            else if (col.name.Contains("Renougongzhu_changqiang")) {
                SetHealth(ParameterManager.HeroAttack(4, 1));
                buffPool.Spawn("Enemy_Shouji", me.position, Quaternion.identity);
            }
            //暗影召唤士
            else if (col.tag.Equals("Shimozhaohuanshi")) {
                if (col.name.Contains("Shimo_heidong")) {
                    heroKillID = 5;
                }
                SetHealth(ParameterManager.HeroAttack(5, 0));
                buffPool.Spawn("Enemy_Shouji", me.position, Quaternion.identity);
            }
            //毛娘
            else if (col.tag.Equals("Maoniang")) {
                SetHealth(ParameterManager.HeroAttack(7, 2));
            }
            //雷电
            else if (col.tag.Equals("Shandian")) {
                heroKillID = -1;
                SetHealth(ParameterManager.scData[1].power);
            }
            //石头炮
            else if (col.tag.Equals("Shitupao")) {
                SetHealth(ParameterManager.scData[3].power);
            }
            //到达玩家
            else if (col.tag.Equals("Player")) {
                PlayerTrigger();
            }
            //茄子
            else if (col.tag.Equals("Qiezi")) {
                AchievementController.GetInistance().HouseSkillKillNum(0, 1);
                QieziTrigger();
            }
            //鸡蛋炎
            else if (col.name.Contains("Jidanyan")) {
                SetHealth(500);
                if(name.Contains("uolong")) {
                    AchievementController.GetInistance().HouseSkillKillNum(1, 1);
                }
            }
            //debuff魅惑
            else if (col.tag.Equals("Meihuo")) {
                Meihuo();
            }
            // The first slow halves animation speed and starts the one-second Jiansu call. While
            // already slowed, a new hit only resets the timer to 3. Either way it primes
            // isBingdong for a later freeze.
            if (col.name.Contains("jiansu")) {
                isBingdong = true;
                if (skeletAnim.timeScale != 0 && !ParameterManager.isTimeStop) {
                    if (jiansuSpeed == 1) {
                        jiansuSpeed = 0.5f;
                        skeletAnim.timeScale = 0.5f;
                        jiansuTime = 3f;
                        InvokeRepeating("Jiansu", 0.1f, 1f);
                    }
                    else {
                        jiansuTime = 3;
                    }
                }
            }
            //debuff冰冻
            else if (col.name.Contains("bingdong")) {
                if (!ParameterManager.isTimeStop) {
                    if (!isBingdong) {
                        if (jiansuSpeed == 1) {
                            jiansuSpeed = 0.5f;
                            skeletAnim.timeScale = 0.5f;
                            jiansuTime = 1.5f;
                            InvokeRepeating("Jiansu", 0.1f, 1f);
                        }
                        else {
                            jiansuTime = 1.5f;
                        }
                    }
                    else if (skeletAnim.timeScale != 0 && debuff_bingdong == null) {
                        skeletAnim.timeScale = 0;
                        debuff_bingdong = buffPool.Spawn("Debuff_bingdong", me.position, Quaternion.identity);
                        bingsui = debuff_bingdong.GetComponent<Animator>();
                        bingdongFollow = debuff_bingdong.GetComponent<DebuffFollow>();
                        bingdongFollow.SetTarget(me);
                        jiansuTime = 3f;
                        AchievementController.GetInistance().SetEnemyOther(0);
                    }
                }
            }
            //debuff着火
            else if (col.name.Contains("zhuoshao")) {
                if (!isZhuoshao) {
                    isZhuoshao = true;
                    _ZhuoshaoTime = 3;
                    InvokeRepeating("Zhuoshao", 0.1f, 1f);
                    if (!debuff_zhuoshao) {
                        debuff_zhuoshao = buffPool.Spawn("Debuff_zhuoshao", me.position, Quaternion.identity);
                        zhuoshaoFollow = debuff_zhuoshao.GetComponent<DebuffFollow>();
                        zhuoshaoFollow.SetTarget(me);
                    }
                }
                else {
                    _ZhuoshaoTime = 3;
                }
            }
        }
    }

    /// <summary>
    /// Damage over time while overlapping. Each source adds deltaTime to its own timer and hits
    /// once it passes a threshold: Ranshao every 1 s, Renougongzhu_Dazhao every 0.5 s, Jisi every
    /// 0.75 s.
    /// </summary>
    public void OnTriggerStay2D(Collider2D col) {
        if (isDespawn) {
            //火枪烧伤
            if (col.tag.Equals("Ranshao")) {
                _RanshaoTime += 1 * Time.deltaTime;
                if (_RanshaoTime > 1) {
                    SetHealth(ParameterManager.HeroAttack(1, 1));
                    _RanshaoTime = 0;
                }
            }
            //魔女攻击
            else if (col.tag.Equals("Monv")) {
                _MonvTime += 1 * Time.deltaTime;
                // Monv_Laser_Mode2 adds a follow effect once per contact, and OnTriggerExit2D
                // removes it.
                if (debuff_monvjizhong == null) {
                    if(col.name.Equals("Monv_Laser_Mode2")) {
                        debuff_monvjizhong = buffPool.Spawn("Monv_jiguangjizhong_hong", me.position, Quaternion.identity);
                        monvjizhongFollow = debuff_monvjizhong.GetComponent<DebuffFollow>();
                        monvjizhongFollow.SetTarget(me);
                    }
                }
                if (_MonvTime > monvTime) {
                    if (name.Contains("Dunbing")) {
                        heroKillID = 2;
                    }
                    SetHealth(ParameterManager.HeroAttack(2, 0));
                    AchievementController.GetInistance().SetMonvAttack(ParameterManager.HeroAttack(2, 0));
                    _MonvTime = 0;
                }
            }
            //人偶公主
            else if (col.name.Contains("Renougongzhu_Dazhao")) {
                _RenouTime += 1 * Time.deltaTime;
                if (_RenouTime > 0.5f) {
                    heroKillID = 4;
                    SetHealth(ParameterManager.HeroAttack(4, 1));
                    _RenouTime = 0;
                }
            }
            //格姬武器
            else if (col.tag.Equals("Geji")) {
                // Both Geji branches share _GejiTime. wuxianpu hits every 0.5 s, and the others
                // hit every 1 s with a hit effect.
                if (col.name.Contains("wuxianpu")) {
                    _GejiTime += 1 * Time.deltaTime;
                    if (_GejiTime > 0.5f) {
                        SetHealth(ParameterManager.HeroAttack(6, 2));
                        _GejiTime = 0;
                    }
                }
                else {
                    _GejiTime += 1 * Time.deltaTime;
                    if (_GejiTime > 1) {
                        SetHealth(ParameterManager.HeroAttack(6, 2));
                        buffPool.Spawn("Enemy_Shouji", me.position, Quaternion.identity);
                        _GejiTime = 0;
                    }
                }
            }
            //祭司大招
            else if (col.tag.Equals("Jisi")) {
                _JisiTime += 1 * Time.deltaTime;
                if (_JisiTime > 0.75f) {
                    SetHealth(ParameterManager.HeroAttack(8, 1));
                    _JisiTime = 0;
                }
            }
        }
    }

    public void OnTriggerExit2D(Collider2D col) {
        if (isDespawn) {
            //魔女攻击消失
            if (col.tag.Equals("Monv")) {
                CancelMonvjizhong();
            }
            //祭司攻击消失
            else if (col.tag.Equals("Jisi")) {
                // Leaving a Jisi area deals one more hit regardless of the timer.
                SetHealth(ParameterManager.HeroAttack(8, 1));
            }
        }
    }

    //冻结减速
    public void Jiansu() {
        // Called once a second, so 3 on the timer lasts six calls. When it runs out, the ice
        // breaks and animation speed returns to 1.
        jiansuTime -= 0.5f;
        if (jiansuTime <= 0) {
            CancelInvoke("Jiansu");
            CancelBingdong();
            jiansuSpeed = 1f;
            skeletAnim.timeScale = 1f;
            isBingdong = false;
        }
    }

    //着火
    public void Zhuoshao() {
        // Each one-second call deals half of hero 0's attack, cast to int. A timer of 3 gives six
        // ticks before the flame is cleared.
        _ZhuoshaoTime -= 0.5f;
        zhuoshaoPower = ParameterManager.HeroAttack(0, 1) * 0.5f;
        SetHealth((int)zhuoshaoPower);
        if (_ZhuoshaoTime <= 0) {
            isZhuoshao = false;
            CancelZhuoshao();
        }
    }

    //魅惑
    public void Meihuo() {
        // Charm pays out like a kill: the enemy leaves the alive state, clears its effects, grants
        // score and gold, and switches to its walk animation. Update then walks it off to the
        // right.
        if (isDespawn) {
            isDespawn = false;
            isMeihuo = true;
            ParameterManager.SetEnemyInfo(enemyID - 40001);
            //碰撞框关闭
            GetComponent<Collider2D>().enabled = false;
            RemoveDebuff();
            ScoreAndGold();
            AchievementController.GetInistance().SetKillNum(6);
            ToMove();
        }
    }

    //魔女冲能
    public void Chongneng() {
        // Three charges make an explosion. The first spawns a following charge effect and the
        // second advances it. The third plays a sound, spawns Monv_Boom and clears the stacks back
        // to 0.
        if (isDespawn) {
            monvBoom++;
            if (monvBoom == 1) {
                debuff_chongneng = buffPool.Spawn("Monv_Chongneng", me.position, Quaternion.identity);
                chongneng = debuff_chongneng.GetComponent<MonvChongneng>();
                chongnengFollow = debuff_chongneng.GetComponent<DebuffFollow>();
                chongnengFollow.SetTarget(me);
            }
            else if (monvBoom == 2) {
                chongneng.Chongneng();
            }
            else if (monvBoom > 2) {
                SoundManager.instance.PlayOneShot(25);
                buffPool.Spawn("Monv_Boom", me.position, Quaternion.identity);
                CancelChongneng();
            }
        }
    }

    //清除特效
    public void RemoveDebuff() {
        // Each Cancel call does nothing when its effect isn't active.
        if (!isRemove) {
            isRemove = true;
            CancelZhuoshao();
            CancelBingdong();
            CancelChongneng();
            CancelMonvjizhong();
            CancelMeihuo();
        }
    }

    //清除冲能
    private void CancelChongneng() {
        if (debuff_chongneng != null) {
            debuff_chongneng = null;
            chongnengFollow.Despawn();
            chongneng = null;
            monvBoom = 0;
        }
    }

    //清除集中
    private void CancelMonvjizhong() {
        if (debuff_monvjizhong != null) {
            debuff_monvjizhong = null;
            monvjizhongFollow.Despawn();
        }
    }

    //清除冰冻
    private void CancelBingdong() {
        // Ends only the freeze itself; animation speed is restored by Jiansu, which calls this
        // first. Jiansu is cancelled here only when an ice effect existed.
        if (bingsui != null) {
            bingsui.SetTrigger("Sui");
            bingsui = null;
        }
        if (debuff_bingdong != null) {
            debuff_bingdong = null;
            isBingdong = false;
            CancelInvoke("Jiansu");
        }
    }

    //清除着火
    private void CancelZhuoshao() {
        if (debuff_zhuoshao != null) {
            debuff_zhuoshao = null;
            isZhuoshao = false;
            zhuoshaoFollow.Despawn();
            CancelInvoke("Zhuoshao");
        }
    }

    //清除魅惑
    private void CancelMeihuo() {
        if (debuff_meihuo != null) {
            debuff_meihuo = null;
            for(int i = 0;i<meihuoFollow.Length;i++) {
                if(meihuoFollow[i]) {
                    meihuoFollow[i].Despawn();
                }
            }
        }
    }

    public void SetHealth(int power) {
        // Random.Range on ints excludes 10. Values 0–7 (80%) give a normal hit, and 8–9 (20%) a
        // critical hit for double damage plus 100 score. Either way the enemy is pushed back by
        // hitMove, and health can drop below 0, which Update checks with <= 0.
        int baojiRandom = Random.Range(0, 10);
        if (baojiRandom < 8) {
            powerMessage = power;
            me.position += new Vector3(hitMove, 0, 0);
            FloatingWindowManager.GetInistance().SpawnPower(powerMessage, me.position);
            healthPoint -= powerMessage;
        }
        else {
            powerMessage = power * 2;
            me.position += new Vector3(hitMove, 0, 0);
            FloatingWindowManager.GetInistance().SpawnBaoji(powerMessage, me.position);
            healthPoint -= powerMessage;
            ParameterManager.SetGameScore(100);

        }
        AchievementController.GetInistance().SetMaxAttack(powerMessage);
    }

    public virtual void ScoreAndGold() {
        // No rewards if the enemy reached the player or while any boss is in bossArray.
        if (isPlayerTrigger || ParameterManager.bossArray.Count > 0) {
            return;
        }
        //怪物死亡分数
        ParameterManager.SetGameScore(scoreNum);
        ParameterManager.SetComb(BattleControll.combo);
        //怪物死亡金币
        InvokeRepeating("Gold", 0.5f, 0.05f);
        // ringRandom is 0–999. Enemy type 1 drops a Ring above 950 (about 5%) and nothing else.
        // Other types drop HealthItem on 901–949, ScoreFish on 851–899 and ScoreLetter on 801–849,
        // so 900 and 950 drop nothing.
        ringRandom = Random.Range(0, 1000);
        if (enemyType == 1) {
            if (ringRandom > 950) {
                _Pos = me.position;
                _Pos.y++;
                goldPool.Spawn("Ring", _Pos, Quaternion.identity);
            }
        }
        else if (ringRandom > 900 && ringRandom < 950) {
            goldPool.Spawn("HealthItem", me.position, Quaternion.identity);
        }
        else if (ringRandom > 850 && ringRandom < 900) {
            goldPool.Spawn("ScoreFish", me.position, Quaternion.identity);
        }
        else if (ringRandom > 800 && ringRandom < 850) {
            goldPool.Spawn("ScoreLetter", me.position, Quaternion.identity);
        }
    }

    //产生金币
    private void Gold() {
        // Spawns one coin per call, one unit above the enemy: large first, then medium, then
        // small. It stops its own repeat once all counts are met.
        _Pos = me.position;
        _Pos.y++;
        if (_GoldNum[0] < goldsNum[0]) {
            goldPool.Spawn("GoldL", _Pos, Quaternion.identity);
            _GoldNum[0]++;
        }
        else if (_GoldNum[1] < goldsNum[1]) {
            goldPool.Spawn("GoldM", _Pos, Quaternion.identity);
            _GoldNum[1]++;
        }
        else if (_GoldNum[2] < goldsNum[2]) {
            goldPool.Spawn("GoldS", _Pos, Quaternion.identity);
            _GoldNum[2]++;
        }
        else {
            CancelInvoke("Gold");
        }
    }

    public abstract void PlayerTrigger();

    public abstract void QieziTrigger();

    public abstract void EnemyMove();

    //怪物死亡，用回收池
    public virtual void ToDeath() {
        // Mirrors Meihuo but also credits heroKillID and plays deathSE. isDespawn is cleared first
        // so Update doesn't call this again.
        isDespawn = false;
        AchievementController.GetInistance().SetKillNum(heroKillID);
        //碰撞框关闭
        GetComponent<Collider2D>().enabled = false;
        RemoveDebuff();
        ScoreAndGold();
        SoundManager.instance.PlayOneShot(deathSE);
        ParameterManager.SetEnemyInfo(enemyID - 40001);
    }

    public abstract void Despawn();

    public abstract void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e);

    /// <summary>
    /// Sets the global pause flag read by every enemy's Update and by EnemySpawnOfTime.StartSpawn.
    /// </summary>
    public static void ToPuase() {
        ParameterManager.isTimeStop = true;
    }

    public static void ToResume() {
        ParameterManager.isTimeStop = false;
    }
}
