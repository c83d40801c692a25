/*
 * Musketeer shooter: each normal attack spawns a fan of pooled bullets from the putong muzzle and
 * flashes the gun effect. The skill waits 0.6 s and raises this hero's damage factor. It then
 * fires 50 bullets from the jineng muzzle, 0.1 s apart. Afterwards it restores powerForce, hands
 * back to the attack loop through control.ToAttack and hides the big effect. StopJinengShoot ends
 * the skill early by hiding that effect and clearing isPlaying.
 */
using UnityEngine;
using System.Collections;//引用系统函数
using PathologicalGames;//调用对象池包

public class Shoot_Huoqiangshou : HeroData {//火枪手的子弹脚本，继承自英雄父类

	public GameObject qianghuo;
	public GameObject qianghuo_da;//火枪手的武器特效
	public Transform putong, jineng;//火枪手的开枪部位
	private Vector3 pos;
	private float _Pos_y;
	private SpawnPool spawnPool;
	private GameObject _Pool;
	private Quaternion _Roa;//存储变化角度用于防止出错
	private float cdTime;
	
	public static Shoot_Huoqiangshou instance;
	
	public override void Awake(){
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/HuoqiangshouPool"))as GameObject;//获得火枪手的对象池
	}

	public override void Start(){
		base.Start ();
		_Pos_y = -0.1f;
		spawnPool = _Pool.GetComponent <SpawnPool>();//获取对象池组件
		qianghuo.SetActive (false);//将武器关掉
	}

	public override IEnumerator JinengShoot(){//技能攻击
		yield return new WaitForSeconds(0.6f);//等待技能动画释
		ParameterManager.modeFactor [heroID] = ParameterManager.heroAttribute [heroID].skillForce;//增加对象池伤害倍率
		qianghuo_da.SetActive (true);
		int _num = 0;
		while (_num<50) {//连发50枪
			pos = jineng.position;
			pos.y += _Pos_y;
			SoundManager.instance.PlayOneShot(17);//播放技能声音
			spawnPool.Spawn("Huoqiangshou_zidan", pos, base.transform.rotation);
			yield return new WaitForSeconds(0.1f);
			// The offset cycles -0.1, 0, 0.1 and then back to -0.1. The exact compare holds
			// because -0.1f + 0.1f is exactly 0 and 0 + 0.1f is exactly 0.1f. The field is only
			// set in Start, so a later skill resumes the cycle where the last one stopped.
			if(_Pos_y == 0.1F){
				_Pos_y = -0.1f;//_Pos储存下子弹间的距离，能保证子弹一个个从不同位置射出
			}
			else{
				_Pos_y += 0.1f;
			}
			_num++;
		}
		ParameterManager.modeFactor [heroID] = powerForce;//结束技能伤害加成
		control.ToAttack ();//回到战斗循环
		qianghuo_da.SetActive (false);//关闭技能武器特效
		isPlaying = false;
	}

	public override void StopJinengShoot(){//中断技能攻击，这个函数是提供给其他脚本调用的
		base.StopJinengShoot ();
		qianghuo_da.SetActive (false);
		isPlaying = false;
	}

	public void Shoot(){//对象池攻击，3种模式
		switch (mode) {
		case AttackMode.DefaultMode:
			_Roa = me.rotation;
			// Five bullets receive raw quaternion z offsets of +0.06, +0.03, 0, -0.03 and -0.06
			// over the hero's own z.
			_Roa.z += 0.06f;
			for (int i = 0; i<5; i++) {//5发子弹
				spawnPool.Spawn ("Huoqiangshou_zidan", putong.position, _Roa);
				_Roa.z -= 0.03f;
			}
			break;
		case AttackMode.ExtendMode1:
			_Roa = me.rotation;
			// The three bullets receive z offsets of +0.03, 0 and -0.03.
			_Roa.z += 0.03f;
			for (int i=0; i<3;i++) {//3发子弹
				spawnPool.Spawn ("Huoqiangshou_jiansu", putong.position, _Roa);
				_Roa.z -= 0.03f;
			}
			break;
		case AttackMode.ExtendMode2:
			_Roa = me.rotation;
			_Roa.z += 0.03f;
			for (int i=0;i<3;i++) {
				spawnPool.Spawn ("Huoqiangshou_zhuoshao", putong.position, _Roa);
				_Roa.z -= 0.03f;
			}
			break;
		}
		SoundManager.instance.PlayOneShot(15);//开枪音效
		qianghuo.SetActive (true);//武器开枪特效启动
	}
}
