/*
 * Cat girl shooter: each mode throws a pooled fish type from the hero. The skill plays a cloud,
 * raises the damage factor, and spawns a fish school at (0,6,0) six times, one second apart. It
 * then pauses shooting for 1 s before restoring both. goldPool comes from ParameterManager, so it
 * must be set there before Start.
 */
using UnityEngine;
using System.Collections;//引用系统函数
using System.Collections.Generic;//引用集合
using PathologicalGames;//调用对象池包

public class Shoot_Maoniang : HeroData {//猫娘的子弹脚本，继承自英雄父类

	public static SpawnPool spawnPool;
	public static float cdTime;
	public GameObject yun;
	private Vector3 _pos;
	private int _Num;
	private int _Ran;
	private GameObject _Pool;
	private SpawnPool goldPool;
	
	public static Shoot_Maoniang instance;

	public override void Awake(){
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/MaoniangPool"))as GameObject;
	}
	public override void Start(){
		base.Start ();
		spawnPool = _Pool.GetComponent <SpawnPool>();
		goldPool = ParameterManager.goldPool;
	}

	public override IEnumerator JinengShoot(){
		_pos = new Vector3 (0f, 6f, 0f);
		Instantiate(yun);//云的动画播放
		yield return new WaitForSeconds(0.5f);
		ParameterManager.modeFactor [heroID] = ParameterManager.heroAttribute [heroID].skillForce;
		_Num = 0;
		while (_Num<6) {
			spawnPool.Spawn ("Maoniang_yuqun", _pos, Quaternion.identity);
			yield return new WaitForSeconds(1);
			_Num ++;
		}
		StopShoot();
		yield return new WaitForSeconds(1f);
		ParameterManager.modeFactor [heroID] = powerForce;
		StartShoot();
		isPlaying = false;
	}

	public void Shoot(){//猫娘开枪流程
		switch (mode) {
		case AttackMode.DefaultMode:
			// Range(0,10) gives 0 to 9. Values 0-6 (70%) throw a fish, 8-9 (20%) an octopus, and 7
			// (10%) a score fish from the gold pool.
			_Ran = Random.Range(0,10);
			if(_Ran<7){
				spawnPool.Spawn("Maoniang_yu",me.position,Quaternion.identity);
			}
			else if (_Ran>7) {
				spawnPool.Spawn("Maoniang_zhangyu",me.position,Quaternion.identity);
			}
			else{
				goldPool.Spawn("ScoreFish",me.position,Quaternion.identity);
			}
			break;
		case AttackMode.ExtendMode1:
			spawnPool.Spawn("Maoniang_dayu",me.position,Quaternion.identity);
			break;
		case AttackMode.ExtendMode2:
			spawnPool.Spawn("Maoniang_shayu",me.position,Quaternion.identity);
			break;
		}
	}
}
