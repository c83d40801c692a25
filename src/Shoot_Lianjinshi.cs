/*
 * Alchemist shooter: each attack spawns one pooled bottle type, chosen by mode, at the hero. The
 * skill plays its animation at normal speed and waits 1.2 s. It then spawns 15 skill bottles in
 * one frame, one unit right of the hero, and stops shooting. After 1 s it restores the damage
 * factor, the animation speed and shooting.
 */
using UnityEngine;
using System.Collections;//引用系统函数
using PathologicalGames;//调用对象池包

public class Shoot_Lianjinshi : HeroData {//炼金士的子弹脚本，继承自英雄父类

	public static SpawnPool spawnPool;
	public static float cdTime;//记录攻击间隔
	private Vector3 _pos;
	private float _AnimSpeed;
	private int _Num;
	private GameObject _Pool;
	
	public static Shoot_Lianjinshi instance;
	
	public override void Awake(){
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/LianjinshiPool"))as GameObject;//获得炼金士的对象池
	}

	public override void Start(){
		base.Start ();
		spawnPool = _Pool.GetComponent <SpawnPool>();//获取对象池组件
		// The restore uses this factor; with attackSpeed 2, ExtendMode1 returns to timeScale 1,
		// other modes to 2.
		if(mode.ToString().Equals("ExtendMode1")){//这个计算动画速度和自动攻击速度一致
			_AnimSpeed = 0.5f;
		}
		else{
			_AnimSpeed = 1f;
		}
	}

	public override IEnumerator JinengShoot (){//技能攻击
		_pos = me.position;
		_pos.x ++;//减少与英雄位置距离，但这一步其实没什么必要，因为判定范围很大
		anim.timeScale = 1f;//技能动画正常速度播放
		yield return new WaitForSeconds(1.2f);//等待技能动画进度释放
		ParameterManager.modeFactor [heroID] = ParameterManager.heroAttribute [heroID].skillForce;//增加伤害倍率
		_Num = 0;
		// All 15 bottles spawn in the same frame at the same point.
		while(_Num<15){//15个瓶子
			spawnPool.Spawn("Lianjinshi_pingzi_jineng",_pos,Quaternion.identity);
			_Num ++;
		}
		yield return new WaitForSeconds(0.7f);
		StopShoot();//使用对象池可以使得射击结束后子弹继续存在，这样会有酷炫的爆炸特效
		yield return new WaitForSeconds(1f);
		ParameterManager.modeFactor [heroID] = powerForce;//还原子弹伤害
		anim.timeScale = attackSpeed*_AnimSpeed;//动画速度还原
		StartShoot();//重新射击
		isPlaying = false;
	}

	public void Shoot(){//判断英雄3种模式的技击行为
		switch (mode) {
		case AttackMode.DefaultMode:
			spawnPool.Spawn("Lianjinshi_pingzi",me.position,Quaternion.identity);
			break;
		case AttackMode.ExtendMode1:
			spawnPool.Spawn("Lianjinshi_Ranshaopin",me.position,Quaternion.identity);
			break;
		case AttackMode.ExtendMode2:
			spawnPool.Spawn("Lianjinshi_Bingdong",me.position,Quaternion.identity);
			break;
		}
	}
}
