/*
 * Elf archer shooter: each normal attack spawns one pooled arrow type chosen by mode, plus a
 * sound. The skill hides the bow sprite, spawns a charge effect and raises the damage factor.
 * After 1.5 s it fires three mirrored pairs of arrows and one large arrow. After another 0.7 s it
 * restores powerForce and resumes the attack loop. The pool, rotation and bow fields are static,
 * so they belong to the instance that started last.
 */
using UnityEngine;
using System.Collections;//引用系统函数
using PathologicalGames;//调用对象池包

public class Shoot_Jinglinggongshou : HeroData {//精灵弓手的子弹脚本，继承自英雄父类

	public static SpawnPool spawnPool;
	public static Quaternion _Roa;//存储角度变量用于修改射出箭时的角度

	public static SpriteRenderer gong;//子物体图片组件
	public static float cdTime;
	private int _Num;

	private GameObject _Pool;

	public static Shoot_Jinglinggongshou instance;
	
	public override void Awake(){
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/JinglinggongshouPool"))as GameObject;//获得精灵弓手的对象池
	}
	public override void Start(){
		base.Start ();//继承来自英雄父类的初始化
		spawnPool = _Pool.GetComponent <SpawnPool>();//获取对象池组件供调用
		// Takes the first SpriteRenderer found on this object or on its children.
		gong = GetComponentInChildren <SpriteRenderer>();//获得子物体图片组件
		gong.enabled = false;
	}

	public override IEnumerator JinengShoot(){//技能攻击
		gong.enabled = false;
		spawnPool.Spawn ("Jinglinggongshou_juqi", me.position, me.rotation);//播放聚气
		SoundManager.instance.PlayOneShot (23);//播放技能音效
		ParameterManager.modeFactor [heroID] = ParameterManager.heroAttribute [heroID].skillForce;//增加对象池伤害倍率
		yield return new WaitForSeconds (1.5f);//等待聚气
		_Roa = Quaternion.identity;//获取初始角度
		// Raw z begins at 0.7 and drops 0.1 per pair, so the pairs get ±0.7, ±0.6 and ±0.5, with
		// each arrow mirrored by the negated z.
		_Roa.z += 0.7f;//角度倾斜一个值便于计算散射
		for (int i = 0; i < 3; i++) {//散射
			spawnPool.Spawn ("Jinglinggongshou_jian", me.position, _Roa);
			spawnPool.Spawn ("Jinglinggongshou_jian", me.position, new Quaternion (_Roa.x, _Roa.y, -_Roa.z, _Roa.w));//另一边翻转
			_Roa.z -= 0.1f;//每次角度递减
		}
		spawnPool.Spawn ("Jinglinggongshou_dajian", me.position, me.rotation);//发射大箭对象
		yield return new WaitForSeconds (0.7f);
		ParameterManager.modeFactor [heroID] = powerForce;//还原是原来伤害倍率
		control.ToAttack ();//返回开始技能循环
		isPlaying = false;
	}

	public void Shoot(){//常规攻击，判断不同模式下的行为
		switch (mode) {
		case AttackMode.DefaultMode:
			spawnPool.Spawn ("Jinglinggongshou_jian", me.position, me.rotation);
			break;
		case AttackMode.ExtendMode1:
			spawnPool.Spawn ("Jinglinggongshou_boomjian", me.position, me.rotation);
			break;
		case AttackMode.ExtendMode2:
			spawnPool.Spawn ("Jinglinggongshou_xiaojian", me.position, me.rotation);//小箭
			break;
		}//使用对象池生成
		SoundManager.instance.PlayOneShot (22);//射击音效
	}
}
