/*
 * Controls a laser turret that keeps a target, aims a LineRenderer at it and deals damage on
 * animation events. FindObject refreshes target, data and locked from the shared boss and enemy
 * lists; FixedUpdate re-aims and plays the attack loop while the target stays valid, otherwise
 * searches again and idles. Each Spine event from the skeleton hurts data, flashes the line for
 * 0.1 seconds, spawns a hit effect at the last aimed position and plays a sound.
 */
using UnityEngine;
using System.Collections;
using Spine;
using System.Collections.Generic;
/// <summary>
/// 动态层  任怨_强手弓矢_攻击组件  一颗闪烁雷光和电流的弹头贯穿飞
/// </summary>
public class Renou_Qiangshou : MonoBehaviour
{
	public Transform trans;
	private SkeletonAnimation anim;
	private PathologicalGames.SpawnPool spawnPool;
	private Object data;
	private EnemyData enemy;
	private WeaknessData weakness;
	
	private float spacing;                        //子弹的间隔值
	private GameObject target;                    //子弹动态寻找的目标
	private GameObject[] enemyArray;              //小怪数组
	private GameObject[] bossArray;               //Boss数组
	private float dis;                            //距离
	private bool locked;							//是否发射子弹旋转
	private float attackSpeed;					//攻速加成

	private Vector3 pos;							//线条终点位置
	private Vector3 direction;					//启动方向
	private Vector3 objPos;
	private LineRenderer line;					//线条

	void Awake()
	{
		line = GetComponentInChildren<LineRenderer>();
		line.enabled = false;
		// Only x of pos is changed later, so y and z stay 0 and the line runs along its local
		// right axis.
		pos = Vector3.zero;
	}
	// Use this for initialization
	void Start () {
		spawnPool = PathologicalGames.PoolManager.Pools[ParameterManager.bullet_Renougongzhu_PoolName];
		anim = GetComponentInChildren<SkeletonAnimation>();
		anim.state.Event += Spine_Event;
		// Speed is a percentage: 150 gives a time scale of 1.5, so attack events come half again
		// as often.
		attackSpeed = ParameterManager.heroAttribute[4].speed / 100f;
		anim.timeScale = attackSpeed * 1.0f;
	}

    void OnEnable()
    {
        // Runs on each activation, so a pooled turret picks a target at once.
        FindObject();
    }
    void OnDisable()
    {
        // Stops any line flash still waiting.
        StopAllCoroutines();
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        //如果有目标且目标开启
        if (locked && target != null && target.activeSelf && target.collider2D.enabled )
        {
            //如果目标未离开屏幕
            if (target.transform.position.x < 7f && data != null)
            {
                //重新锁定方向
                objPos = target.transform.position;
                // Points from the target to the turret; the line's right axis is set to its
                // negation so the beam faces the target.
                direction = transform.position - objPos;
                direction.z = 0;
                direction = direction.normalized;
                
                //网目标线条位置
                line.transform.right = -direction;
                // A distance of 5 gives an end point of 4.1 along the line.
                SetLinePostion(Vector2.Distance(transform.position, objPos));
                
                //更改炮台方向
                if (transform.rotation.y == 1)
                {
                    // A rotation whose y is 1 is a half turn about Y; it is replaced by a half
                    // turn about Z.
                    transform.rotation = new Quaternion(0f,0f,1.0f,0);
                }
                //更改动画
                if (anim.state.ToString().Equals("daiji"))
                {
                    anim.state.SetAnimation(0, "gongji", true);
                }
            }
            else
            {
                // A target past x 7 or without data: search again every step and fall back to the
                // idle loop.
                FindObject();
                if (!anim.state.ToString().Equals("daiji"))
                {
                    anim.state.SetAnimation(0, "daiji", true);
                }
            }
        }
        else
        {
            FindObject();
            if (!anim.state.ToString().Equals("daiji"))
            {
                anim.state.SetAnimation(0, "daiji", true);
            }
        }
	}

    /// <summary>
    /// 获取目标
    /// </summary>
    void FindObject()
    {
        target = null;
        data = null;
        locked = false;

        enemyArray = ParameterManager.enemyArray.ToArray();
        bossArray = ParameterManager.bossArray.ToArray();

        //优先Boss
        if (bossArray.Length > 0)
        {
            // Bosses win over enemies and the first boss is taken; if that entry is null the
            // method returns unlocked rather than trying enemies.
            target = bossArray[0];
            if (target != null)
            {
                data = target.GetComponent<WeaknessData>();
                locked = true;
            }
            return;
        }
        //小怪
        if (enemyArray.Length > 0)
        {
            target = enemyArray[Random.Range(0, enemyArray.Length)];
            if (target != null)
            {
                data = target.GetComponent<EnemyData>();
                locked = true;
            }
        }
    }

    /// <summary>
    /// 设置线条终点位置
    /// </summary>
    void SetLinePostion(float width)
    {
        pos.x = width - 0.9f;
        line.SetPosition(1, pos);
    }

	/// <summary>
	/// 显示激光线条
	/// </summary>
	/// <returns>The line.</returns>
	IEnumerator ShootLine()
	{
		line.enabled = true;
		yield return new WaitForSeconds(0.1f);
		line.enabled = false;
	}

	/// <summary>
	/// 消灭子弹
	/// </summary>
	void Despawn()
	{
		spawnPool.Despawn(transform);
	}

	/// <summary>
	/// 子弹事件管理//爆炸//收回
	/// </summary>
	/// <param name="state">State.</param>
	/// <param name="trackIndex">Track index.</param>
	/// <param name="e">E.</param>
	void Spine_Event(AnimationState state, int trackIndex, Spine.Event e)
	{
		//攻击扣血
		switch (data.GetType().ToString())
		{
		case "Boss_Shijuren_Shitou":
		case "Boss_Yaosai_Zhongnu":
		case "Boss_Yaosai_Huopao":
		case "Enemy_GoldEnemyHuowu":
		case "Boss_Heiyanlong":
		case "Boss_Heiyanlong_huoqiuRotate":
		case "Boss_Heiyanlong_huolongguo":
		case "Bullet_Feikongting":
			// The branch is chosen by data's runtime type name: the listed names are treated as
			// the boss component, every other type as EnemyData.
			weakness = (WeaknessData)data;
			weakness.SetHealth(ParameterManager.HeroAttack(4, 1));
			break;
		default:
			enemy = (EnemyData)data;
			enemy.SetHealth(ParameterManager.HeroAttack(4, 1));
			break;
		}
        
        

        StartCoroutine(ShootLine());
		// objPos is the position aimed at in the last valid step.
		spawnPool.Spawn("Renougongzhu_baodian", objPos, Quaternion.identity);
        SoundManager.instance.PlayOneShot(15);
	}
}
