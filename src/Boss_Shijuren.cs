/*
 * A stone giant boss that walks left and, once past x = 2, turns and runs back until x > 12. There
 * it faces left again, raises a stone and creeps forward; below x = 3 it throws the stone, and the
 * cycle repeats. Update drives the movement through EnemyMove and the flags isRun and isAttack.
 * Spine_Event reacts to animation events: it throws the rock, restarts the walk after the stone
 * breaks, or, once the boss is dead, plays "siwang", adds score and pays out coins. Health is a
 * public field that the stone weak point lowers.
 */
using UnityEngine;

public class Boss_Shijuren : MonoBehaviour
{
	private bool isAttack;
	private bool isRun;
	public GameObject shitou;
	private GameObject gongjishitou;
	public Animator anim;
	public int healthPoint;
	private int goldNum;
	private int[] goldsNum;
	private int[] _GoldNum;
	private SkeletonAnimation skeletAnim;
	private PathologicalGames.SpawnPool spawnPool;
	private PathologicalGames.SpawnPool goldPool;
	private bool isDeath;
	private bool isPlayerTrigger;
	private bool isFirst;
	private Transform me;
	private Vector3 _Pos;
	
	void Awake ()
	{
		skeletAnim = GetComponentInChildren<SkeletonAnimation> ();
		me = transform;
		// The first enable skips the "jihuo" animation; later reuses from the pool play it.
		isFirst = true;
	}
	
	void Start ()
	{
		spawnPool = PathologicalGames.PoolManager.Pools ["Enemy"];
		goldPool = ParameterManager.goldPool;
		skeletAnim.state.Event += Spine_Event;
		gongjishitou = (GameObject)Resources.Load ("Prefabs/Enemy/Boss_Shijuren_Shitou");
		// 38 splits into 0 large, 3 medium and 8 small coins.
		goldNum = 38;
		goldsNum = new int[3];
		goldsNum [0] = goldNum / 100;
		goldsNum [1] = (goldNum - goldsNum [0] * 100) / 10;
		goldsNum [2] = goldNum - goldsNum [0] * 100 - goldsNum [1] * 10;
	}

	void OnEnable ()
	{
		// Registered in the shared list while active and removed again in OnDisable.
		ParameterManager.otherArray.Add (gameObject);
		healthPoint = ParameterManager.enemy_Shijuren_Health;
		isAttack = false;
		isRun = false;
		isDeath = false;
		// Fresh coin counters on each activation let a reused boss pay out again.
		_GoldNum = new int[3];
		if (isFirst) {
			isFirst = false;
		} else {
			skeletAnim.state.SetAnimation (0, "jihuo", false);
		}
	}

	void OnDisable ()
	{
		ParameterManager.otherArray.Remove (gameObject);
		// Stops a coin payout that is still running when the boss is despawned.
		CancelInvoke ("Gold");
	}
	
	void Update ()
	{
		// isDeath makes ToDeath run once. EnemyMove is still called but does nothing after death.
		if (healthPoint <= 0 && !isDeath) {
			ToDeath ();
		}
		EnemyMove ();
	}

	void EnemyMove ()
	{
		if (!isDeath) {
			if (!isAttack && !isRun) {
				transform.Translate (Vector3.left * 2 * Time.deltaTime);
			} else if (transform.position.x < 12.5f && isRun) {
				transform.Translate (Vector3.left * 6 * Time.deltaTime);
			} else if (transform.position.x > 2f && isAttack) {
				transform.Translate (Vector3.left * 0.5f * Time.deltaTime);
			}
			
			// Crossing x = 2 in any living state turns the boss round and starts the run back.
			if (transform.position.x < 2f) {						
				isRun = true;
				isAttack = false;
				me.eulerAngles = new Vector3 (0f, 180f, 0f);
				if (!skeletAnim.state.ToString ().Equals ("yidong")) {
					skeletAnim.state.SetAnimation (0, "yidong", true);
				}
			} else if (transform.position.x > 12f && isRun && !isAttack) {			
				isRun = false;
				isAttack = true;
				me.eulerAngles = new Vector3 (0f, 0f, 0f);
				if (!skeletAnim.state.ToString ().Equals ("jushitou")) {
					skeletAnim.state.SetAnimation (0, "jushitou", true);
					shitou.collider2D.enabled = true;
					shitou.SetActive (true);
				}
			} else if (transform.position.x < 3f && isAttack && skeletAnim.state.ToString ().Equals ("jushitou")) {	
				skeletAnim.state.SetAnimation (0, "rengshitou", false);
				shitou.collider2D.enabled = false;
				shitou.SetActive (false);
			}
		}
	}
	
	void Despawn ()
	{
		AchievementController.GetInistance ().SetEnemyKillNum (18);
		spawnPool.Despawn (transform);
	}

	void ToDeath ()
	{
		// This only hides the stone. The death animation, score and coins start in Spine_Event
		// when a "shitousuilie" event arrives with isDeath set.
		isDeath = true;
		shitou.collider2D.enabled = false;
		shitou.SetActive (false);
	}

	void Gold ()
	{
		_Pos = transform.position;
		_Pos.y += 1f;
		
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

	void Spine_Event (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		switch (state.ToString ()) {
		case "jihuo":
			skeletAnim.state.SetAnimation (0, "yidong", true);
			break;
		case "shitousuilie":
			if (!isDeath) {
				isRun = true;
				isAttack = false;
				me.rotation = new Quaternion (0f, 180f, 0f, 0f);
				skeletAnim.state.SetAnimation (0, "yidong", true);
			} else {		
				// The check keeps a repeated event from restarting the death and paying out twice.
				if (!skeletAnim.state.ToString ().Equals ("siwang")) {
					skeletAnim.state.SetAnimation (0, "siwang", false);
					ParameterManager.SetGameScore (1000);
					ParameterManager.SetComb (BattleControll.combo);
					InvokeRepeating ("Gold", 0.5f, 0.05f);
				}
			}
			break;
		case "rengshitou":
			// The rock is created at the prefab's stored position, not at the boss.
			Instantiate (gongjishitou, gongjishitou.transform.position, Quaternion.identity);
			break;
		case "siwang":
			// Despawn also records the kill for achievements.
			Despawn ();
			break;
		}
	}

}
