/*
 * A fortress boss that slides to x = 6.4 on enable and then fires its two turrets on repeating
 * timers. Meanwhile a charge timer lights three particle effects at 5, 10 and 15 seconds and fires
 * a laser at 18. The gem part lowers health and resets the charge; the turrets are checked through
 * isDespawn before they fire. At zero health every part plays "siwang", the part colliders go off
 * and score is added. A coroutine then pays out coins, slides the fortress to x = 0 and returns it
 * to the "Enemy" pool 5 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Boss_Yaosai : MonoBehaviour
{
	public Boss_Yaosai_Zhongnu zhongnu;
	public Boss_Yaosai_Huopao huopao;
	public SkeletonAnimation cheAnim;
	public SkeletonAnimation baoshiAnim;
	public GameObject baoshi;
	public GameObject laser;
	public ParticleSystem[] juqi;
	public int health;

	private float laserTime;
	private int random;
	private int goldNum;
	private bool isDeath;
	private bool isShoot;
	private Transform me;
	private Vector3 _Pos;
	private PathologicalGames.SpawnPool goldPool;
	private PathologicalGames.SpawnPool pool;
	private int[] goldsNum;
	private int[] _GoldNum;

	void Awake ()
	{
		goldNum = 38;
		goldsNum = new int[3];
		// 38 gives 0 large, 3 medium and 8 small coins.
		goldsNum [0] = goldNum / 100;
		goldsNum [1] = (goldNum - goldsNum [0] * 100) / 10;
		goldsNum [2] = goldNum - goldsNum [0] * 100 - goldsNum [1] * 10;
	}

	void Start ()
	{
		goldPool = ParameterManager.goldPool;
		pool = PathologicalGames.PoolManager.Pools ["Enemy"];
		me = transform;
	}

	void OnEnable ()
	{
		health = ParameterManager.enemy_Yaosai_Health;
		laserTime = 0;
		// Health, charge, counters and laser state are reset here because the boss is reused from
		// the pool.
		_GoldNum = new int[3];
		laser.SetActive (false);
		isDeath = false;
		isShoot = false;
		juqi [0].Stop ();
		juqi [1].Stop ();
		juqi [2].Stop ();
		// iTween calls StartShoot when the entrance move ends, so the turrets stay silent until
		// the boss is in place.
		iTween.MoveTo (gameObject, iTween.Hash ("x", 6.4f, "speed", 3, "easeType", iTween.EaseType.linear, "oncomplete", "StartShoot"));
	}

	void OnDisable ()
	{
		CancelInvoke ("ZhongnuShoot");
		CancelInvoke ("HuopaoShoot");
		CancelInvoke ("Gold");
		// Stopping the coroutines and the tween keeps a pending laser or despawn from running on a
		// pooled, inactive boss.
		StopAllCoroutines ();
		iTween.Stop (gameObject);
	}

	void Update ()
	{
		laserTime += Time.deltaTime;

		// The else-if chain starts at most one effect per frame. Once earlier effects are playing,
		// the later ones start after their time has passed.
		if (laserTime > 5 && !juqi [0].isPlaying) {
			juqi [0].Play ();
		} else if (laserTime > 10 && !juqi [1].isPlaying) {
			juqi [1].Play ();
		} else if (laserTime > 15 && !juqi [2].isPlaying) {
			juqi [2].Play ();
		}
		
		// isShoot blocks a second laser while the coroutine runs. laserTime is zeroed here and
		// again when the coroutine ends.
		if (laserTime > 18f && !isShoot) {
			isShoot = true;
			laserTime = 0;
			StartCoroutine (Laser ());
		}
		
		// Runs every frame while health is at or below zero. isDeath makes the one-off death steps
		// run once.
		if (health <= 0) {
			if (!isDeath) {
				isDeath = true;
				CancelInvoke ("ZhongnuShoot");
				CancelInvoke ("HuopaoShoot");
				cheAnim.state.SetAnimation (0, "siwang", false);
				huopao.anim.state.SetAnimation (0, "siwang", false);
				huopao.gameObject.collider2D.enabled = false;
				zhongnu.anim.state.SetAnimation (0, "siwang", false);
				zhongnu.gameObject.collider2D.enabled = false;
				baoshiAnim.state.SetAnimation (0, "siwang", false);
				baoshi.collider2D.enabled = false;
				ParameterManager.SetGameScore (1000);
				AchievementController.GetInistance ().SetEnemyKillNum (19);
				ParameterManager.SetComb (BattleControll.combo);
				StartCoroutine (Despawn ());
			}
			// Each of the three parts slides from its own place towards the boss's centre.
			huopao.transform.localPosition = Vector3.MoveTowards (huopao.transform.localPosition, Vector3.zero, Time.deltaTime);
			zhongnu.transform.localPosition = Vector3.MoveTowards (zhongnu.transform.localPosition, Vector3.zero, Time.deltaTime);
			baoshi.transform.localPosition = Vector3.MoveTowards (baoshi.transform.localPosition, Vector3.zero, Time.deltaTime);
		}
	}


	void StartShoot ()
	{
		InvokeRepeating ("ZhongnuShoot", 2f, 3f);
		InvokeRepeating ("HuopaoShoot", 3f, 5f);
	}

	void ZhongnuShoot ()
	{
		if (!isDeath && !zhongnu.isDespawn) {
			zhongnu.anim.state.SetAnimation (0, "gongji", false);
		}
	}

	void HuopaoShoot ()
	{
		if (!isDeath && !huopao.isDespawn) {
			huopao.anim.state.SetAnimation (0, "gongji", false);
		}
	}

	IEnumerator Laser ()
	{
		laser.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		// Once started, the coroutine always deals 500 damage after 1.5 seconds. Hitting the gem
		// only resets laserTime and stops the effects.
		ParameterManager.SetPlayerHealth (-500);
		yield return new WaitForSeconds (0.5f);
		AchievementController.noHurt = false;
		laser.SetActive (false);
		juqi [0].Stop ();
		juqi [1].Stop ();
		juqi [2].Stop ();
		// The 5-second wait keeps isShoot set, so no new laser can start until it ends.
		yield return new WaitForSeconds (5f);
		laserTime = 0;
		isShoot = false;
	}

	/// <summary>
	/// Called by the gem part when it is hit, which restarts the charge countdown.
	/// </summary>
	public void ReastLaserTime ()
	{
		laserTime = 0;
	}

	void Gold ()
	{
		_Pos = me.position;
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
	
	IEnumerator Despawn ()
	{
		yield return new WaitForSeconds (1f);
		// Coins begin 1.5 seconds after death while the fortress slides to x = 0 at 0.5 units per
		// second.
		InvokeRepeating ("Gold", 0.5f, 0.05f);
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "speed", 0.5f, "easeType", iTween.EaseType.linear));
		yield return new WaitForSeconds (4);
		pool.Despawn (me);
	}

	public void Juqiquxiao ()
	{
		juqi [0].Stop ();
		juqi [1].Stop ();
		juqi [2].Stop ();
	}
}
