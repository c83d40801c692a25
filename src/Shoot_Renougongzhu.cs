/*
 * Hero that on Start places a pair of attack objects beside itself, with the prefab chosen by its
 * attack mode. Its skill spawns effects from its own RenougongzhuPool. JinengShoot raises the
 * hero's modeFactor to skillForce for the first 0.6 seconds, then restores powerForce, spawns
 * Renougongzhu_Dazhao, returns the controller to attack and clears isPlaying.
 */
using System.Collections;

using UnityEngine;

using PathologicalGames;

public class Shoot_Renougongzhu : HeroData {

	public GameObject jianshi;
	public GameObject qiangshou;
	public GameObject changqiang;
	
	private Vector3 pos;
	private Vector3 dazhaoPos;

	private float _Pos_y;
	private Quaternion _Roa;

	private float cdTime;

	private SpawnPool spawnPool;
	private GameObject _Pool;
	
	public static Shoot_Renougongzhu instance;
	
	public override void Awake () {
		base.Awake ();
		instance = this;
		// The pool object is created here in Awake, but its SpawnPool component is read in Start
		// after the base setup.
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/RenougongzhuPool"))as GameObject;
	}
	
	public override void Start () {
		base.Start ();
		pos = me.position;
		spawnPool = _Pool.GetComponent<SpawnPool>();
		Shoot ();
		
	}
	
	public override IEnumerator JinengShoot () {
		ParameterManager.modeFactor[heroID] = ParameterManager.heroAttribute[heroID].skillForce;
		// Uses pos as Shoot left it. For a hero at (0,0), the Start call moves pos to (1,1,-1.5),
		// so the skill point is (3,1,0).
		dazhaoPos = new Vector3(pos.x+2, pos.y, 0);
		spawnPool.Spawn("Renougongzhu_fazhen", dazhaoPos, me.rotation);
		spawnPool.Spawn("Renougongzhu_back", me.position, me.rotation);
		yield return new WaitForSeconds(0.6f);
		ParameterManager.modeFactor[heroID] = powerForce;
		dazhaoPos.z = -1.6f;
		spawnPool.Spawn("Renougongzhu_Dazhao", dazhaoPos, me.rotation);
		control.ToAttack();
		isPlaying = false;
	}
	
	public void Shoot () {
		// The offsets change the shared pos field: up 1 and left 1 for the first object, then
		// right 2 for the second. For a hero at the origin, that gives (-1,1,-1.5) and (1,1,-1.5).
		pos.y++;
		pos.x -= 1;
		pos.z = -1.5f;
		switch (mode) {
		case AttackMode.DefaultMode:
			Instantiate(jianshi, pos, Quaternion.identity);
			pos.x += 2;
			Instantiate(jianshi, pos, Quaternion.identity);
			break;
		case AttackMode.ExtendMode1:
			Instantiate(qiangshou, pos, Quaternion.identity);
			pos.x += 2;
			Instantiate(qiangshou, pos, Quaternion.identity);
			break;
		case AttackMode.ExtendMode2:
			Instantiate(changqiang, pos, Quaternion.identity);
			pos.x += 2;
			Instantiate(changqiang, pos, Quaternion.identity);
			break;
		}
		
	}
}
