/*
 * Hero that, after 4 seconds and then every 3 seconds, asks its controller to attack unless its
 * skill is running. Shoot spawns Shimo_liefeng, then a timed burst of pooled bullets whose kind
 * and count depend on the attack mode. JinengShoot raises modeFactor to skillForce and spawns
 * Shimo_heidong with its collider off for 3 seconds and on for 1. It keeps isShimoheidong set for
 * those 4 seconds, then restores powerForce and clears isSkill and isPlaying.
 */
using System.Collections;

using UnityEngine;

using PathologicalGames;

public class Shoot_Shimozhaohuanshi : HeroData {

	public Transform[] shootPos;
	
	private float _Pos_y;
	
	private SpawnPool spawnPool;
	
	private float cdTime;
	private Collider2D heidong;
	private bool isSkill;
	
	private GameObject _Pool;
	private int i;
	
	public static Shoot_Shimozhaohuanshi instance;
	
	public override void Awake () {
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/ShimozhaohuanshiPool"))as GameObject;
	}
	
	public override void Start () {
		base.Start ();
		isSkill = false;
		spawnPool = _Pool.GetComponent<SpawnPool>();;
		InvokeRepeating("AnimToShoot", 4.0f, 3.0f);
	}
	
	public override IEnumerator JinengShoot () {
		isSkill = true;
		ParameterManager.modeFactor[heroID] = ParameterManager.heroAttribute[heroID].skillForce;
		SoundManager.instance.PlayOneShot(29);
		heidong = spawnPool.Spawn("Shimo_heidong").GetComponent<Collider2D>();
		heidong.enabled = false;
		ParameterManager.isShimoheidong = true;
		yield return new WaitForSeconds(3.0f);
		heidong.enabled = true;
		yield return new WaitForSeconds(1.0f);
		heidong.enabled = false;
		ParameterManager.isShimoheidong = false;
		ParameterManager.modeFactor[heroID] = powerForce;
		isSkill = false;
		isPlaying = false;
		
	}
	
	public void Shoot () {
		// Spawned 1.5 to the right, 1 up and 0.5 lower in z than the hero.
		spawnPool.Spawn("Shimo_liefeng", new Vector3(me.position.x+1.5f, me.position.y+1, me.position.z-0.5f), Quaternion.identity);
		switch (mode) {
		case AttackMode.DefaultMode:
			// Bullet counts are 6, 5 and 4 by mode, so shootPos needs at least six entries.
			StartCoroutine(SpwanBullet("Shimozhaohuanshi_wuya", 6));
			break;
		case AttackMode.ExtendMode1:
			StartCoroutine(SpwanBullet("Shimozhaohuanshi_laoshu", 5));
			break;
		case AttackMode.ExtendMode2:
			StartCoroutine(SpwanBullet("Shimozhaohuanshi_bianfu", 4));
			break;
		}
		SoundManager.instance.PlayOneShot(5);
	}
	
	IEnumerator SpwanBullet (string bulletName, int num) {
		// Bullets go out 0.15 seconds apart; for example, the default mode's six bullets span 0.75
		// seconds from the first to the last.
		for (i = 0; i < num ; i++) {
			spawnPool.Spawn(bulletName, shootPos[i].position, Quaternion.identity);
			yield return new WaitForSeconds(0.15f);
		}
	}
	
	private void AnimToShoot () {
		// isSkill stays true for the whole 4 seconds of JinengShoot, so the repeating attack is
		// skipped during that time.
		if (!isSkill) {
			control.ToAttack();
		}
	}
}
