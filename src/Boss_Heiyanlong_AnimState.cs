/*
 * Drives the black dragon boss's Spine animations for the far view (yuanjing), the near view
 * (jinjing) and the chest through public methods. It also spawns the boss's fire projectiles and
 * pays out the reward coins. Awake instantiates the boss's pool prefab, and Start looks up the
 * "Enemy" and "Heiyanlong" pools by name, so nothing may spawn before Start has run. The near-view
 * object is kept in a static field, so the static ToDeath_Jinjing can move it without an instance.
 */
using UnityEngine;
using PathologicalGames;

public class Boss_Heiyanlong_AnimState : MonoBehaviour
{
	public SkeletonAnimation yuanjingAnim;
	public SkeletonAnimation jinjingAnim;
	public SkeletonAnimation baoxiangAnim;
	public Transform baoxiang;
	/// <summary>
	/// Static, so a later instance's Start overwrites the object that ToDeath_Jinjing moves.
	/// </summary>
	public static GameObject jinjing;
	private SpawnPool pool;
	private SpawnPool bullet;
	private SpawnPool goldPool;
	private Vector3 _Pos;
	private int goldNum;
	private int[] goldsNum;
	private int[] _GoldNum;
	
	void Awake ()
	{
		Instantiate (Resources.Load ("Prefabs/ObjectPool/Boss_Heiyanlong_Pool"));
	}
	
	void Start ()
	{
		pool = PoolManager.Pools ["Enemy"];
		bullet = PoolManager.Pools ["Heiyanlong"];
		goldPool = ParameterManager.goldPool;
		jinjing = jinjingAnim.gameObject;
		// Counts of coins spawned so far. The array is created only here and never reset, so a
		// component instance pays out once.
		_GoldNum = new int[3];
		// goldNum is split into digit counts of large, medium and small coins. For example, 90
		// gives 0, 9 and 0.
		goldNum = 90;
		goldsNum = new int[3];
		goldsNum [0] = goldNum / 100;
		goldsNum [1] = (goldNum - goldsNum [0] * 100) / 10;
		goldsNum [2] = goldNum - goldsNum [0] * 100 - goldsNum [1] * 10;
	}

	public void ToFeixing_Yuanjing ()
	{
		yuanjingAnim.state.SetAnimation (0, "feixing_yuanjing", true);
	}

	public void ToShangsheng_Yuanjing ()
	{
		yuanjingAnim.state.SetAnimation (0, "zhuaqu_yuanjing_shangsheng", true);
	}

	public void ToXiajiang_Yuanjing ()
	{
		yuanjingAnim.state.SetAnimation (0, "zhuaqu_yuanjing_xiajiang", true);
	}

	public void ToZhuiluo_Yuanjing ()
	{
		yuanjingAnim.state.SetAnimation (0, "zhuiluo", false);
	}

	public void ToXuanting_Jinjing ()
	{
		jinjingAnim. state.SetAnimation (0, "xuanting", true);
	}

	public void ToShangsheng_Jinjing ()
	{
		jinjingAnim.state.SetAnimation (0, "xiangzi_shangsheng", true);
	}

	public void ToXiajiang_Jinjing ()
	{
		jinjingAnim.state.SetAnimation (0, "xiangzi_xiajiang", true);
	}

	public void ToFire_Jinjing ()
	{
		jinjingAnim.state.SetAnimation (0, "huoqiu", false);
	}

	public void ToMine_Jinjing ()
	{
		jinjingAnim.state.SetAnimation (0, "huolongguo", true);
	}

	public static void ToDeath_Jinjing (Vector3 v)
	{
		jinjing.transform.position = v;
		// Slides linearly from the position set just before to (13, -1.5) over 4 seconds.
		iTween.MoveTo (jinjing, iTween.Hash ("position", new Vector3 (13, -1.5f, 0), "time", 4, "easeType", iTween.EaseType.linear));
	}

	public void SpawnHuolongguo ()
	{
		Vector3 pos = new Vector3 (3.54f, -3.95f, 0);
		bullet.Spawn ("Boss_Heiyanlong_huolongguo", pos, Quaternion.identity);
	}

	public void SpawnHuoqiu ()
	{
		Vector3 pos = new Vector3 (2.24f, 1.56f, 0);
		bullet.Spawn ("Boss_Heiyanlong_huoqiu", pos, Quaternion.identity);	
	}

	public void SpwanGold ()
	{
		baoxiangAnim.state.SetAnimation (0, "dakai", false);
		// After a 0.5 s delay, Gold runs every 0.05 s. It spawns one coin per call until it
		// cancels itself.
		InvokeRepeating ("Gold", 0.5f, 0.05f);
	}
	
	void Gold ()
	{
		_Pos = baoxiang.position;
		_Pos.y += 1f;
		
		// Coins go out largest first. For 90, the first 9 calls spawn GoldM and the tenth call
		// cancels the repeat.
		if (_GoldNum [0] < goldsNum [0]) {
			goldPool.Spawn ("GoldL", _Pos, Quaternion.identity);
			_GoldNum [0]++;
		} else if (_GoldNum [1] < goldsNum [1]) {
			goldPool.Spawn ("GoldM", _Pos, Quaternion.identity);	
			_GoldNum [1]++;
		} else if (_GoldNum [2] < goldsNum [2]) {
			goldPool.Spawn ("GoldS", _Pos, Quaternion.identity);
			_GoldNum [2]++;
		} else {
			CancelInvoke ("Gold");
		}
	}

	public void Death ()
	{
		// Returns the boss object to the "Enemy" pool.
		pool.Despawn (transform);
	}
}
