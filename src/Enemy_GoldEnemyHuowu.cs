/*
 * The damageable part of a gold enemy, placed on a child of the object that holds the rigidbody,
 * box collider and skeleton. It starts with 1000 health. When health reaches zero outside a time
 * stop, it plays "siwang", freezes and disables the parent's physics, and drops coins. The
 * "siwang" Spine event spawns a new random variant in the "GoldEnemy" pool and despawns the
 * parent.
 */
using UnityEngine;
using PathologicalGames;

public class Enemy_GoldEnemyHuowu : WeaknessData
{
	private SkeletonAnimation anim;
	
	private BoxCollider2D _Collider2D;
	
	private Rigidbody2D _Rigidbody2D;
	
	private SpawnPool pool;

	private SpawnPool goldPool;
	
	private Transform _Parent;

	private int goldNum;

	private bool isPause;

	private int[] goldsNum;
	
	private int[] _GoldNum;
	
	public override void Awake()
	{
		me = transform;

		_Parent = transform.parent;

		_Rigidbody2D = _Parent.GetComponent<Rigidbody2D>();
		
		_Collider2D = _Parent.GetComponent<BoxCollider2D>();

		//个数222,拆分金币数量准备
		goldNum = 222;

		// This splits goldNum into hundreds, tens and ones, so 222 becomes 2, 2 and 2: the counts
		// of large, medium and small coins.
		goldsNum = new int[3];

		goldsNum [0] = goldNum / 100;

		goldsNum [1] = (goldNum - goldsNum [0] * 100) / 10;

		goldsNum [2] = goldNum - goldsNum [0] * 100 - goldsNum [1] * 10;
	}

	// Use this for initialization
	void Start ()
	{
		pool = PoolManager.Pools["GoldEnemy"];

		goldPool = ParameterManager.goldPool;

		anim = _Parent.GetComponentInChildren<SkeletonAnimation>();
		
		anim.state.Event += new Spine.AnimationState.EventDelegate(Spine_Event);

		me.name = _Parent.name;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();

		healthPoint = 1000;

		_Collider2D.enabled = true;
		
		_Rigidbody2D.isKinematic = false;

		isPause = false;

		// The counters are fresh on each enable, so every death drops the full set of coins again.
		_GoldNum = new int[3];

		if(anim != null)
		{
			anim.state.SetAnimation(0,"zhenchan",true);
		}
	}
	
	public override void OnDisable()
	{
		base.OnDisable ();

		CancelInvoke("Gold");
	}

	public override void Update ()
	{
		// Death waits while time is stopped, so health can reach zero during a stop and the kill
		// happens on the first frame after the stop ends.
		if (healthPoint <= 0 && !isDespawn && !ParameterManager.isTimeStop)
		{
			ToDeath();
		}


		if (ParameterManager.isTimeStop)
		{
			if(!isPause)
			{
				isPause = true;
				
				anim.timeScale = 0;
			}
		}
		else if (isPause)
		{
			isPause = false;
			
			anim.timeScale = 1;
		}

	}
	
	public override void ToDeath()
	{
		base.ToDeath();

		anim.state.SetAnimation(0,"siwang",false);
		
		_Rigidbody2D.isKinematic = true;
		
		_Collider2D.enabled = false;

		// Gold runs every 0.05 s after a 0.5 s delay. With counts 2, 2, 2 it spawns six coins,
		// large ones first, and the seventh call cancels the repeat.
		InvokeRepeating("Gold",0.5f,0.05f);
	}
	
	void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (state.ToString ().Equals ("siwang")) 
		{
			pool.Spawn("GoldEnemy_Huowu" + UnityEngine.Random.Range(1,4).ToString(),pool.transform.position,Quaternion.identity);

			pool.Despawn(_Parent);
		}
	}

	void Gold ()
	{
		_Pos = transform.position;

		_Pos.y ++;

		if (_GoldNum [0] < goldsNum [0]) 
		{
			goldPool.Spawn("GoldL",_Pos,Quaternion.identity);

			_GoldNum[0]++;
		} 
		else if (_GoldNum [1] < goldsNum [1])
		{
			goldPool.Spawn("GoldM",_Pos,Quaternion.identity);

			_GoldNum[1]++;
		}
		else if(_GoldNum [2] < goldsNum [2])
		{
			goldPool.Spawn("GoldS",_Pos,Quaternion.identity);

			_GoldNum[2]++;
		}
		else
		{
			CancelInvoke("Gold");
		}
	}
}
