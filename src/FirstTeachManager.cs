/*
 * Runs the scripted first-battle tutorial as a chain of dialogue steps tracked by stageID. OnAwake
 * resets the shared ParameterManager state, spawns three heroes under house and wires the skill
 * and item buttons. Update slides weibing and house into place, moves enemys and huojian, and
 * fires FirstKill or Skill once when they pass fixed x positions. Most step methods are
 * re-entrant: the first call shows continueBtn and binds it back to the same method, later clicks
 * page through that step's TextImage array, and the last click runs the step's action, often
 * showing one of cols and waiting for a button or outside call. When health reaches zero,
 * FirstTeachEnd clears the field and hands HelperManager the FirstBattle stage.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;

public class FirstTeachManager : TeachManager
{
    public Camera guiCamera;
    public HouseType houseType;

    #region variables
    public GameObject blank;
    public GameObject teachShitouren;

    public GameObject battleWindow;
    public UILabel item1Num_Label;
    public UILabel skillPoint_Label;
    public UISlider healthPoint_Slider;

    public Transform weibing;
    public Transform enemys;
    public Transform huojian;
    public Transform house;

    public ItemCD item;
    public UIButton topSkillBtn;
    public UIButton centerSkillBtn;
    public UIButton bottomSkillBtn;
    public UIButton itemButton;
    public GameObject healthWarning;

    private Vector3 pos;
    private bool blankControl;
    /// <summary>
    /// Target for weibing in MoveListener; the end of StartTeach changes it to x -13 so weibing
    /// walks back off screen.
    /// </summary>
    private Vector3 weibingPos = new Vector3(-3.5f, -3.7f, 0);
    private bool moveFlag;
    /// <summary>
    /// Target for house.localPosition in MoveListener; getting within 0.1 of it triggers
    /// StartTeach, and StartTeach later sets it back to the origin.
    /// </summary>
    private Vector3 housePos = new Vector3(8.0f, 0, 0);
    /// <summary>
    /// Gates huojian's movement in Update; GetSkillPoint and UseHeroSkill set it, and Skill clears
    /// it while its dialogue is shown.
    /// </summary>
    private bool huojianMove;
    /// <summary>
    /// Keeps Update from calling FirstTeachEnd more than once after health hits zero; later pages
    /// of that dialogue come from continueBtn.
    /// </summary>
    private bool teachEnd;
    /// <summary>
    /// Progress counter: 0 at awake, 1 when StartTeach opens, 2 when it closes (enemys start
    /// moving), 3 when enemys pass x 3 (FirstKill), 4 from GetSkillPoint (huojian moves), 5 when
    /// huojian passes x 7 (Skill).
    /// </summary>
    private int stageID;
    private Color healthColor;
    #endregion

    #region Prefabs
    private GameObject hero;
    private GameObject teachEnemy;
    private GameObject item_Health;
    private GameObject skillPointObj;
    private SkeletonAnimation qiezi;

    private SpawnPool enemyPool;
    #endregion

    public static FirstTeachManager instance;
    /// <summary>
    /// Static, so OnAwake resets it to 0 each time the tutorial scene starts.
    /// </summary>
    public static int enemyNum = 0;

    //教学内容
    private TextImage[] teach1 = new TextImage[]
    {
       new TextImage("弄坏城门的家伙！站住！",3),
       new TextImage("不就是个城门嘛，等我回来给你们修10个都没问题，现在没空啊。",1),
       new TextImage("不好！魔物来了，快撤！！",3)
    };

    private TextImage[] teach2 = new TextImage[]
    {
        new TextImage("呦，这里是悠悠的基础战斗部分教学哦！",1),
        new TextImage("首先，我来介绍下界面，现在画面左上角是玩家的生命值和魔石数量，旁边是当前关卡获得的得分和金币数量",1),
        new TextImage("靠右边的是准星，左下角为消耗品栏，右下角为技能栏。",1),
        new TextImage("屋女们会向着准星的位置攻击，移动准星瞄准怪物吧！",1)
    };

    private TextImage[] teach3 = new TextImage[]
    {
        new TextImage("这么快就遇到魔物了啊，那么就来给你简单介绍下战斗方法吧！",1),
        new TextImage("屋女们会向着准星的位置攻击，移动准星瞄准怪物吧！",1)
    };

    private TextImage[] teach4 = new TextImage[]
    {
        new TextImage("点击头上的灯泡标志就收集到魔石，有魔石才能用技能。",0)
    };

    private TextImage[] teach5 = new TextImage[]
    {
        new TextImage("危险，快点我的技能！",0)
    };

    private TextImage[] teach6 = new TextImage[]
    {
        new TextImage("不愧是贝尔莉亚，耳朵都快被震聋了呢。",2)
    };

    private TextImage[] teach7 = new TextImage[]
    {
        new TextImage("受伤了，该吃药了！我这有2瓶你先拿去用吧！",2)
    };

    private TextImage[] teach8 = new TextImage[]
    {
		new TextImage("满血了，那么准备迎战接下来的怪物们吧！",2)
    };

    private TextImage[] teach9 = new TextImage[]
    {
        new TextImage("又坏了啊？那我先飞去前面等你们了。",2),
        new TextImage("咳咳，我去修理下房屋，贝尔你先顶一下。",1),
        new TextImage("我去，跑的真快。",0)
    };

    public override void OnAwake()
    {
        instance = this;

        blankControl = false;
        blank.SetActive(false);

        // Shared parameters are reset before anything reads them, and skillPoint is forced to 0 so
        // the HUD starts empty.
        ParameterManager.Initialization();
        ParameterManager.skillPoint = 0;
        AchievementController.GetInistance().ValueInit();

        SoundManager.instance.ChangeBgmClip(1,true);

        // Seeds blank_Pos from the hidden blank so the stored aim point matches it before the
        // player can drag it.
        ParameterManager.blank_Pos = blank.transform.position;

        // Every button starts disabled; later steps enable them one by one: centerSkillBtn in
        // Skill, itemButton in Item, and all three skill buttons in SpawnEnemy.
        topSkillBtn.enabled = false;
        centerSkillBtn.enabled = false;
        bottomSkillBtn.enabled = false;
        itemButton.enabled = false;

        // weibing starts at x -14 and house at the origin; MoveListener walks both toward
        // weibingPos and housePos, and their arrival starts the dialogue.
        weibing.position = new Vector3(-14,-3.7f,0);
        house.localPosition = new Vector3(0, 0, 0);
        moveFlag = false;
        huojianMove = false;
        teachEnd = false;

        stageID = 0;
        enemyNum = 0;

        ParameterManager.player = house;
        // house must have Pos_Top, Pos_Center and Pos_Bottom children; their positions are the
        // hero spawn points and later spawn spots.
        ParameterManager.pos_Top = house.FindChild("Pos_Top").position;
        ParameterManager.pos_Center = house.FindChild("Pos_Center").position;
        ParameterManager.pos_Bottom = house.FindChild("Pos_Bottom").position;

        // hero is reused for each instance; every one is parented to house, which lets
        // AddSkillButton find them by their "(Clone)" names.
        hero = Instantiate(Resources.Load("Prefabs/Hero/Monv"), ParameterManager.pos_Top, Quaternion.identity) as GameObject;
        hero.transform.parent = ParameterManager.player;
        hero = Instantiate(Resources.Load("Prefabs/Hero/Huoqiangshou"), ParameterManager.pos_Center, Quaternion.identity) as GameObject;
        hero.transform.parent = ParameterManager.player;
        hero = Instantiate(Resources.Load("Prefabs/Hero/Lianjinshi"), ParameterManager.pos_Bottom, Quaternion.identity) as GameObject;
        hero.transform.parent = ParameterManager.player;

        ParameterManager.HousePassiveForce(houseType);

        EventDelegate.Set(topSkillBtn.onClick,Shoot_Monv.instance.StartJinengShoot);
        // The center button first goes to UseHeroSkill for the scripted use; HeroSkill rebinds it
        // to Huoqiangshou's StartJinengShoot afterward.
        EventDelegate.Set(centerSkillBtn.onClick, UseHeroSkill);
        EventDelegate.Set(bottomSkillBtn.onClick,Shoot_Lianjinshi.instance.StartJinengShoot);
        EventDelegate.Set(itemButton.onClick, UseItem);

        qiezi = house.FindChild("Qiezi").GetComponent<SkeletonAnimation>();
        // qiezi's collider stays off until StartAttack turns it on.
        qiezi.transform.collider2D.enabled = false;
    }

    private void Start()
    {
        enemyPool = PoolManager.Pools["Enemy"];
        skillPointObj = Resources.Load("Prefabs/Button/SkillPointButton") as GameObject;
        item_Health = Resources.Load("Prefabs/Object/Item_Health") as GameObject;

        // The item slot is tied to itemdatas[0] and given a count of 2 for the tutorial; Listener
        // shows this count every frame.
        item.data = ParameterManager.itemdatas[0];
        item.data.SetItemNum(2);
    }

    private void Update()
    {
        Listener();

        //关卡1-2
        if (stageID > 1)
        {
            // enemys advance 1 unit per second only while no dialogue is up, so they freeze
            // whenever continueBtn is showing.
            if(!continueBtn.gameObject.activeSelf)
                enemys.Translate(Vector3.left * 1 * Time.deltaTime);
            if (enemys.position.x < 3 && stageID == 2)
            {
                // stageID is increased before FirstKill so that the == 2 check fails on the next
                // frame and FirstKill opens only once.
                stageID++;
                FirstKill();
            }
        }

        //关卡4
        if (stageID > 3)
        {
            if (huojianMove)
            {
                // huojian moves at 2 units per second while huojianMove is set; it stops while
                // Skill's dialogue is open.
                huojian.Translate(Vector3.left * 2 * Time.deltaTime);
            }
            if (huojian.position.x < 7 && stageID == 4)
            {
                stageID++;
                Skill();
            }
        }

        if (ParameterManager.nowHealth <= 0 && !teachEnd)
        {
            FirstTeachEnd();
            teachEnd = true;
        }

        MoveListener();

        // Dragging the aim point needs the left mouse button held, blankControl on, and an
        // unpaused game.
        if (Input.GetMouseButton(0) && blankControl && Time.timeScale!=0)
        {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Points left of x -4.3 or below y -3.6 are ignored, so blank only moves inside that
            // area; z is fixed at -9.
            if (pos.x >= -4.3f && pos.y >= -3.6f)
            {
                pos.z = -9;
                ParameterManager.blank_Pos = pos;
                blank.transform.position = pos;
            }
        }
    }

    public void Listener()
    {
        // Refreshes the health bar, potion count and skill point label every frame from
        // ParameterManager.
        HealthPoint(ParameterManager.GetPlayerHealth());
        item1Num_Label.text = ParameterManager.itemdatas[0].itemNum.ToString();
        skillPoint_Label.text = "X"+ParameterManager.GetSkillPoint().ToString();
    }

    //修改健康值条上的健康值
    private void HealthPoint(float num)
    {
        healthPoint_Slider.value = num;
        // num is the slider's 0 to 1 fill: 0.5 gives (1, 1, 0) yellow, 0.25 gives (1.5, 0.5, 0),
        // shifting toward red as health drops.
        healthColor = new Color((1-num) * 2, num*2, 0);
        healthPoint_Slider.foregroundWidget.color = healthColor;

        //当血量小于0.3时在生命值条上加警告提示
        if(num > 0.3f)
        {
            healthWarning.SetActive(false);
        }
        else
        {
            healthWarning.SetActive(true);
        }
    }


     //人物走进屋子的移动效果修改
    private void MoveListener()
    {
        // Both objects keep moving every frame, so changing weibingPos or housePos is enough to
        // start a walk.
        weibing.position = Vector3.MoveTowards(weibing.position, weibingPos, 1.3f * Time.deltaTime);
        house.localPosition = Vector3.MoveTowards(house.localPosition, housePos, 1.0f * Time.deltaTime);
        
        float dis = Vector3.Distance(house.localPosition, housePos);

        //距离足够近就开启教程
        if (!moveFlag && dis < 0.1f)
        {
            // moveFlag makes StartTeach run only once on arrival; after StartTeach resets
            // housePos, the house moves back and no second trigger occurs.
            moveFlag = true;
            StartTeach();
        }
    }

    /// <summary>
    /// First called from MoveListener and later from continueBtn; the opening call moves stageID
    /// from 0 to 1.
    /// </summary>
    private void StartTeach()
    {
        //待点击触发
        if (!continueBtn.gameObject.activeSelf)
        {
            stageID++;
            ReastWriter();

            TextWriter(teach1[textID]);
            continueBtn.gameObject.SetActive(true);
            EventDelegate.Set(continueBtn.onClick, StartTeach);
        }
        else if (textID < teach1.Length)
        {
            TextWriter(teach1[textID]);
        }
        else
        {
            CloseWriter();
            // Flips weibing horizontally and sends it to x -13, returns house to the origin, shows
            // the battle UI and aim point, and moves stageID to 2 so enemys begin moving.
            weibing.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
            weibingPos = new Vector3(-13, -3.7f, 0f);
            housePos = new Vector3(0, 0, 0);
            battleWindow.SetActive(true);
            StartCoroutine(AddSkillButton());
            blank.SetActive(true);
            ParameterManager.blank_Active = true;
            stageID++;
        }
    }

    //开始射击（准心会过来时调用这个）
    private void StartAttack()
    {
        // Starts normal fire for all three heroes and switches qiezi to its "gongji" loop with its
        // collider on.
        Shoot_Huoqiangshou.instance.StartShoot();
        Shoot_Lianjinshi.instance.StartShoot();
        Shoot_Monv.instance.StartShoot();
        qiezi.state.SetAnimation(0, "gongji", true);
        qiezi.transform.collider2D.enabled = true;
    }

    //停止射击（准心离开时调用这个）
    private void StopAttack()
    {
        Shoot_Huoqiangshou.instance.StopShoot();
        Shoot_Lianjinshi.instance.StopShoot();
        // Monv also gets ShootEnd before StopShoot; qiezi goes back to its "yidong" loop with its
        // collider off.
        Shoot_Monv.instance.ShootEnd();
        Shoot_Monv.instance.StopShoot();
        qiezi.state.SetAnimation(0, "yidong", true);
        qiezi.transform.collider2D.enabled = false;
    }


    //开始战斗
    private void StartBattle()
    {
        // Same paging pattern over teach2; its last page enables aim dragging and moves stageID up
        // by one.
        if (!continueBtn.gameObject.activeSelf)
        {
            battleWindow.SetActive(true);
            StartCoroutine(AddSkillButton());
            blank.SetActive(true);
            ParameterManager.blank_Active = true;

            ReastWriter();
            TextWriter(teach2[textID]);
            continueBtn.gameObject.SetActive(true);
            EventDelegate.Set(continueBtn.onClick, StartBattle);
        }
        else if (textID < teach2.Length)
            TextWriter(teach2[textID]);
        else
        {
            CloseWriter();
            blankControl = true;
            stageID++;
        }
    }

    //关联英雄技能cd到按钮
    private IEnumerator AddSkillButton()
    {
        yield return new WaitForSeconds(0.2f);
        string _Str = "Huoqiangshou";
        HeroData _Data;
        _Data = ParameterManager.player.FindChild(_Str+"(Clone)").GetComponentInChildren<HeroData>();
        SkillCD _SkillCD = centerSkillBtn.GetComponentInChildren<SkillCD>();
        _Data.skillCD = _SkillCD;
        _SkillCD.cost = _Data.cost;
        _SkillCD.time = ParameterManager.heroAttribute[0].cdTime;
        _Str = "Monv";
        _Data = ParameterManager.player.FindChild(_Str+"(Clone)").GetComponentInChildren<HeroData>();
        _SkillCD = topSkillBtn.GetComponentInChildren<SkillCD>();
        _Data.skillCD = _SkillCD;
        _SkillCD.cost = _Data.cost;
        _SkillCD.time = ParameterManager.heroAttribute[2].cdTime;
        _Str = "Lianjinshi";
        _Data = ParameterManager.player.FindChild(_Str+"(Clone)").GetComponentInChildren<HeroData>();
        _SkillCD = bottomSkillBtn.GetComponentInChildren<SkillCD>();
        _Data.skillCD = _SkillCD;
        _SkillCD.cost = _Data.cost;
        _SkillCD.time = ParameterManager.heroAttribute[1].cdTime;
    }

    //初次击杀
    public void FirstKill()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            continueBtn.gameObject.SetActive(true);
            ReastWriter();
            TextWriter(teach3[textID]);
            blankControl = false;
            EventDelegate.Set(continueBtn.onClick, FirstKill);
        }
        else if (textID < teach3.Length)
            TextWriter(teach3[textID]);
        else
        {
            CloseWriter();
            blankControl = true;
            StartAttack();
        }
    }

    //击杀结算
    public void FirstKillEnd()
    {
        StopAttack();
        blankControl = false;
        SkillPointCollect();
    }

    //魔石收集
    private void SkillPointCollect()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            continueBtn.gameObject.SetActive(true);
            ReastWriter();
            TextWriter(teach4[textID]);
            EventDelegate.Set(continueBtn.onClick, SkillPointCollect);
        }
        else if (textID < teach4.Length)
        {
            TextWriter(teach4[textID]);
        }
        else
        {
            // After teach4, shows cols[0] and spawns a skill point button at pos_Center;
            // collecting it leads to GetSkillPoint.
            CloseWriter();
            cols[0].SetActive(true);
            Instantiate(skillPointObj, ParameterManager.pos_Center, Quaternion.identity);
        }
    }

    /// <summary>
    /// Hides cols[0], moves stageID from 3 to 4 and sets huojian moving, which leads Update to call
    /// Skill.
    /// </summary>
    public void GetSkillPoint()
    {
        cols[0].SetActive(false);
        stageID++; huojianMove = true;
    }

    //技能1教学
    private void Skill()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            // huojian stops while the dialogue is open; the last page enables only centerSkillBtn
            // and shows cols[1].
            continueBtn.gameObject.SetActive(true); huojianMove = false;
            ReastWriter();
            TextWriter(teach5[textID]);
            EventDelegate.Set(continueBtn.onClick, Skill);
        }
        else if (textID < teach5.Length)
        {
            TextWriter(teach5[textID]);
        }
        else
        {
            CloseWriter();
            centerSkillBtn.enabled = true;
            cols[1].SetActive(true);
        }
    }

    /// <summary>
    /// Runs once from the center button's first binding: huojian resumes and HeroSkill plays out
    /// the skill.
    /// </summary>
    private void UseHeroSkill()
    {
        huojianMove = true;
        StartCoroutine(HeroSkill());
    }

    private IEnumerator HeroSkill()
    {
        cols[1].SetActive(false);

        centerSkillBtn.enabled = false;
        // Pins the aim point at (5, 0, 0), rebinds the center button to the real skill, and calls
        // SkillEnd after 6.5 s.
        blank.transform.position = new Vector3(5, 0, 0);
        ParameterManager.blank_Pos = blank.transform.position;
        EventDelegate.Set(centerSkillBtn.onClick, Shoot_Huoqiangshou.instance.StartJinengShoot);

        yield return new WaitForSeconds(6.5f);
        SkillEnd();
    }

    /// <summary>
    /// The first call stops the attack and opens teach6; the last page spawns teachShitouren at
    /// (12, -3.8, -1) and resumes attacking.
    /// </summary>
    private void SkillEnd()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            StopAttack();
            blankControl = true;
            continueBtn.gameObject.SetActive(true);
            ReastWriter();
            TextWriter(teach6[textID]);
            EventDelegate.Set(continueBtn.onClick, SkillEnd);
        }
        else if (textID < teach6.Length)
        {
            TextWriter(teach6[textID]);
        }
        else
        {
            CloseWriter();

            //变石头人的石头出现
            Instantiate(teachShitouren, new Vector3(12, -3.8f, -1), Quaternion.identity);
            StartAttack();
        }
    }

    //使用消耗品
    public void Item()
    {
        // Runs during the first tutorial.
        if (HelperManager.state == HelperManager.HelpState.NewPlayer)
        {
            if (!continueBtn.gameObject.activeSelf)
            {
                continueBtn.gameObject.SetActive(true);
                StopAttack();
                blankControl = false;

                ReastWriter();
                TextWriter(teach7[textID]);
                EventDelegate.Set(continueBtn.onClick, Item);
            }
            else if (textID < teach7.Length)
                TextWriter(teach7[textID]);
            else
            {
                CloseWriter();
                itemButton.enabled = true;
                cols[2].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Single use: hides cols[2], disables the button again, spends the item, and sets health to
    /// half of playerHealth, truncated (75 gives 37).
    /// </summary>
    void UseItem()
    {
        cols[2].SetActive(false);

        itemButton.enabled = false;
        item.UseIt();
        item.data.Use();
        SoundManager.instance.PlayOneShot(3);
        ParameterManager.SetPlayerHealth((int)(ParameterManager.playerHealth*0.5f));

        Instantiate(item_Health, new Vector3(-6.5f, -2.0f, 0), Quaternion.identity);

        //向ParameterManager数据里注入数据
        ParameterManager.SetItemNumInfo(0, item.data.itemNum);

        ItemEnd();
    }

    private void ItemEnd()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            continueBtn.gameObject.SetActive(true);
            ReastWriter();
            TextWriter(teach8[textID]);
            EventDelegate.Set(continueBtn.onClick, ItemEnd);
        }
        else if (textID < teach8.Length)
        {
            TextWriter(teach8[textID]);
        }
        else
        {
            CloseWriter();
            
            //开始刷怪
            SpawnEnemy();
        }
    }

    //刷怪
    private void SpawnEnemy()
    {
        teachEnemy = Instantiate(Resources.Load("Prefabs/EnemySpawn/TeachEnemy")) as GameObject;

        //开启攻击
        Shoot_Huoqiangshou.instance.StartShoot();
        Shoot_Lianjinshi.instance.StartShoot();
        Shoot_Monv.instance.StartShoot();

        //开启英雄技能
        topSkillBtn.enabled = true;
        centerSkillBtn.enabled = true;
        bottomSkillBtn.enabled = true;

        //额外缴奖励EXP
        ParameterManager.skillPoint += 50;
        blankControl = true;
    }

    /// <summary>
    /// The first call destroys teachEnemy, despawns all enemies and bullets, stops skill fire and
    /// hides blank; the last page sets the FirstBattle stage, plays manga 0 and loads the select
    /// scene.
    /// </summary>
    private void FirstTeachEnd()
    {
        if (!continueBtn.gameObject.activeSelf)
        {
            continueBtn.gameObject.SetActive(true);

            //消灭掉场上剩余的敌人
            Destroy(teachEnemy);
            enemyPool.DespawnAll();
            ParameterManager.bulletPool.DespawnAll();

            //停止屋女射击
            Shoot_Huoqiangshou.instance.StopJinengShoot();
            Shoot_Lianjinshi.instance.StopJinengShoot();
            Shoot_Monv.instance.StopJinengShoot();

            //关闭blank
            blankControl = false;
            blank.SetActive(false);

            ReastWriter();
            TextWriter(teach9[textID]);
            EventDelegate.Set(continueBtn.onClick, FirstTeachEnd);
        }
        else if (textID < teach9.Length) TextWriter(teach9[textID]);
        else
        {
            CloseWriter();
            HelperManager.GetInistance().SetStage(HelperManager.HelpState.FirstBattle);
            HelperManager.GetInistance().MangaPlay(0);
            SceneManager.GetInistance().ToSelectScene();
        }
    }
}
