/*
 * Priest shooter. In DefaultMode, Shoot starts a volley of light spears and Mode1Shoot adds one
 * more each call, each 0.5 higher. Animation events call these, and BulletMove then releases the
 * volley. The other two modes spawn a single cross or light orb that BulletMove sets moving. The
 * skill pauses shooting, spawns a shield at (-6,0,0) and sets ParameterManager.isJisiDun. After 1
 * s it restores damage and shooting; JisiDunOff clears the flag.
 */
using UnityEngine;
using System.Collections;//引用系统函数
using PathologicalGames;//调用对象池包

public class Shoot_Jisi : HeroData {//祭祀的子弹脚本，继承自英雄父类

	public static SpawnPool spawnPool;
	public static float cdTime;
	private Vector3 _pos;
	private int _Num;
	private int _Ran;
	private GameObject _Pool;
	private Transform _Obj;
	private Jisi_shizi shizi;//祭祀常规3种模式，需要额外使用特效控制
	private Jisi_guangdan guangdan;
	private int i;
	private Jisi_guangqiang[] guangqiang = new Jisi_guangqiang[5];
	
	public static Shoot_Jisi instance;
	
	public override void Awake(){
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/JisiPool"))as GameObject;
	}

	public override void Start(){
		base.Start ();
		spawnPool = _Pool.GetComponent <SpawnPool>();
	}

	public override IEnumerator JinengShoot(){//护盾技能效果
		_pos = new Vector3 (0f, 6f, 0f);
		yield return new WaitForSeconds(0.5f);
		ParameterManager.modeFactor [heroID] = ParameterManager.heroAttribute [heroID].skillForce;
		StopShoot();
		spawnPool.Spawn("Jisi_dun",new Vector3(-6,0,0),Quaternion.identity);
		ParameterManager.isJisiDun = true;
		yield return new WaitForSeconds(1f);
		ParameterManager.modeFactor [heroID] = powerForce;
		StartShoot();
		isPlaying = false;
	}

	public void Shoot(){
		switch (mode) {
		case AttackMode.DefaultMode:
			_pos = me.position;
			// Resetting the counter starts a new volley. The five-slot array lets at most four
			// Mode1Shoot calls follow each Shoot.
			i = 0;
			_Obj = spawnPool.Spawn("Jisi_guangqiang",_pos,Quaternion.identity);
			_pos.y += 0.5f;//Y分布
			guangqiang[i] = _Obj.GetComponent<Jisi_guangqiang>();
			i++;
			break;
		case AttackMode.ExtendMode1:
			_Obj = spawnPool.Spawn("Jisi_shizi",new Vector3(ParameterManager.blank_Pos.x,7,0),Quaternion.identity);
			shizi = _Obj.GetComponent<Jisi_shizi>();
			break;
		case AttackMode.ExtendMode2:
			_Obj = spawnPool.Spawn("Jisi_guangdan",base.transform.position,Quaternion.identity);
			guangdan = _Obj.GetComponent<Jisi_guangdan>();
			break;
		}
	}

	public void Mode1Shoot(){//连续射击，通过事件执行
		if(mode == AttackMode.DefaultMode){
			_Obj = spawnPool.Spawn("Jisi_guangqiang",_pos,Quaternion.identity);
			_pos.y += 0.5f;//Y分布
			guangqiang[i] = _Obj.GetComponent<Jisi_guangqiang>();
			i++;
		}
	}

	public void BulletMove(){
		switch (mode) {
		case AttackMode.DefaultMode:
			// This loop's local i hides the volley counter field. All five slots are moved, so
			// five spears must have been stored since the last Shoot.
			for (int i=0; i<5; i++) {
				guangqiang[i].Move();
			}
			break;
		case AttackMode.ExtendMode1:
			shizi.Down();
			break;
		case AttackMode.ExtendMode2:
			guangdan.Move();
			break;
		}
	}

	public static void JisiDunOff(){
		ParameterManager.isJisiDun = false;
	}
}
