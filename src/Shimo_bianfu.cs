/*
 * Moves a pooled homing bat that waits 0.4 seconds after activation, then steers toward a target
 * and flies forward until it hits an enemy or its time runs out. FindObject picks a random boss if
 * any exist, else the nearest enemy; FixedUpdate re-searches whenever the target becomes inactive,
 * loses its collider, passes x 7 or lacks data. Either ending spawns the Shimo_siwang effect and
 * returns the bat to the pool.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 动态层  
/// </summary>
public class Shimo_bianfu : MonoBehaviour
{
    public float speed;							//速度
    public float damping;						//阻力
    public bool isXixue;                        //是否吸血

	private float distance;
	private float dis;
    private int _Power;                            //威力

	private Object data;
    private GameObject[] enemyArray;            //小怪数组
    private GameObject[] bossArray;             //Boss数组
    private GameObject target;                  //子弹动态寻找的目标
    private bool locked;                        //是否已锁定目标
    private Transform me;                       //自身
    private Vector3 _Pos;
    private Vector3 objPos;						//目标位置
    private Vector3 direction;					//方向

	private PathologicalGames.SpawnPool pool;


    // Use this for initialization
    void Start()
    {
		pool = PathologicalGames.PoolManager.Pools[ParameterManager.bullet_Shimozhaohuanshi_PoolName];
        // A tenth of the hero value, truncated: 57 gives 5.
        _Power = (int)(ParameterManager.HeroAttack(5, 0) * 0.1f);
    }

    void OnEnable()
    {
        locked = false;
        
        // With 3 seconds passed in, the bat lives 3.4 seconds in all.
        StartCoroutine(DestroyBullet(3.0f));
    }
    void OnDisable()
    {
        // Stopping the timer keeps a coroutine from an earlier flight from despawning the bat
        // after reuse.
        StopAllCoroutines();
    }

    // Update is called once per frame
    void FixedUpdate(){
        if (locked)
        {
            //如果有目标且目标开启
            if (target != null && target.activeSelf && target.collider2D.enabled)
            {
                //如果目标未离开屏幕
                if (target.transform.position.x < 7f && data != null)
                {
                    //重新锁定方向
                    _Pos = target.transform.position;
                    objPos = transform.position;
                    direction = _Pos - objPos;
                    direction.z = 0;
                    // The heading then turns by at most damping times the frame time per step, so
                    // a larger damping turns faster.
                    direction = direction.normalized;
                    //让子弹朝向目标
                    transform.right = Vector3.MoveTowards(transform.right, direction, Time.deltaTime * damping);
                }
                else
                {
                    //目标返回屏幕则重新寻找目标
                    FindObject();
                }
            }
            else
            {
                FindObject();
            }
            //子弹移动
            transform.Translate(Vector3.right * speed * Time.deltaTime);
        }
    }

    /// <summary>
    /// 获取目标
    /// </summary>
    void FindObject()
    {
        enemyArray = ParameterManager.enemyArray.ToArray();
        bossArray = ParameterManager.bossArray.ToArray();

        target = null;
        data = null;
        //优先Boss
        if (bossArray.Length > 0)
        {
            target = bossArray[Random.Range(0, bossArray.Length)];
            data = target.GetComponent<WeaknessData>();
            return;
        }
        //小怪
        if (enemyArray.Length > 0)
        {
			// Starts at int.MaxValue, so the first non-null enemy is always taken and closer ones
			// replace it; data is set only if the chosen enemy is active.
			distance = int.MaxValue;
			
			for (int i = 0; i < enemyArray.Length; i++)
			{
				if (enemyArray[i] != null)
				{
					dis = Vector3.Distance(enemyArray[i].transform.position, transform.position);
					if (distance > dis)
					{
						distance = dis;
						target = enemyArray[i];
					}
				}
			}
			if (target != null && target.activeSelf )
            {
                data = target.GetComponent<EnemyData>();
			}
		}
    }

	/// <summary>
	/// 消灭碰撞到的所有小怪
	/// </summary>
	/// <param name="col">Col.</param>
	public void OnTriggerEnter2D(Collider2D col)
	{
		// Enemy and Boss tags or the names Zhongnu and Huopao end the flight; with isXixue the
		// player is healed by _Power first.
		if (col.tag.Equals("Enemy") 
		    || col.tag.Equals("Boss") 
		    || col.name.Equals("Zhongnu") 
		    || col.name.Equals("Huopao"))
		{
            //吸血
            if (isXixue)
            {
                //消灭敌人回血
                ParameterManager.SetPlayerHealth(_Power);
            }
            pool.Spawn("Shimo_siwang", transform.position, Quaternion.identity);
			pool.Despawn(transform);
		}
	}

    /// <summary>
    /// 3秒后消灭子弹
    /// </summary>
    IEnumerator DestroyBullet(float time)
    {
        // locked stays false for the first 0.4 seconds, so FixedUpdate neither steers nor moves
        // the bat.
        yield return new WaitForSeconds(0.4f);
        locked = true;
        yield return new WaitForSeconds(time);
		if (gameObject.activeSelf)
		{
			SoundManager.instance.PlayOneShot(5);
			pool.Spawn("Shimo_siwang", transform.position, Quaternion.identity);
			pool.Despawn(transform);
		}
    }
}
