/*
 * Geji's shooter: Shoot spawns one pooled note per call, and the bullet and prefab differ by
 * attack mode. The skill spawns an effect, sets player health, runs AddPower and makes the player
 * invincible. After 19.6 s it resets the skill damage factor to 1. The pool object is made in
 * Awake and its SpawnPool is read in Start, so Shoot and AddPower need Start to have run. The
 * static pos is copied from me.position once; later shots change only its y, plus x in
 * ExtendMode2.
 */
using UnityEngine;
using System.Collections;//引用系统函数
using PathologicalGames;//调用对象池包

public class Shoot_Geji : HeroData {//技击的子弹脚本，继承自英雄父类

	public GameObject skillEffect;
	public static Vector3 pos;
	public static SpawnPool spawnPool;
	private GameObject _Pool;
	public static GameObject item_PowerUp;
	
	public static Shoot_Geji instance;

	public override void Awake(){
		base.Awake ();
		instance = this;
		_Pool = Instantiate(Resources.Load("Prefabs/ObjectPool/GejiPool"))as GameObject;//获得技击子弹对象池
	}

	public override void Start(){
		base.Start ();
		pos = me.position;//获得技击的位置，存出来可以优化代码
		spawnPool = _Pool.GetComponent <SpawnPool>();
		item_PowerUp = (GameObject)Resources.Load("Prefabs/Object/Item_PowerUp");
	}

	public override IEnumerator JinengShoot(){//技能攻击,对象池的优化在此处容易出问题
		Instantiate (skillEffect, me.position, Quaternion.identity);
		SoundManager.instance.PlayOneShot (31);
		// The skill heals half of the maximum health, truncated: a maximum of 75 heals 37.
		ParameterManager.SetPlayerHealth ((int)(ParameterManager.playerHealth*0.5f));
		AddPower ();//主动技能增加对象池伤害倍率
        ItemManager.instance.Invincible();//一定时间内无敌
		yield return new WaitForSeconds(0.6f);//技能动画长四拍半，一拍0.127，一个SetAnimation的四拍，长0.508
		anim.state.SetAnimation(0, "jinengxiaoshi",false);//播放技能消散动画
		// The factor stays 3 for this whole wait. If the coroutine is stopped early, the reset
		// below never runs.
		yield return new WaitForSeconds (19f);//技能持续时间
		ParameterManager.skillPowerFactor = 1;//持续时间结束，技能伤害恢复正常
		isPlaying = false;
	}

	public void Shoot(){//判断英雄3种模式的技击行为
		switch (mode) {
		case AttackMode.DefaultMode:
			// The two default-style modes put the spawn height within 0.2 of the hero. ExtendMode2
			// spawns at x = -10, within 1.5 of the touch height.
			pos.y = Random.Range (me.position.y - 0.2f, me.position.y + 0.2f);
			spawnPool.Spawn ("Geji_yinfu", pos, Quaternion.identity);
			break;
		case AttackMode.ExtendMode1:
			pos.y = Random.Range (me.position.y - 0.2f, me.position.y + 0.2f);
			spawnPool.Spawn ("Geji_meihuoyinfu", pos, Quaternion.identity);
			break;
		case AttackMode.ExtendMode2:
			pos.x = -10;
			pos.y = Random.Range (ParameterManager.blank_Pos.y - 1.5f, ParameterManager.blank_Pos.y + 1.5f);
			spawnPool.Spawn ("Geji_wuxianpu", pos, Quaternion.identity);
			break;
		}
	}

	/// <summary>
	/// Uses the static power-up prefab, which is loaded in Start.
	/// </summary>
	public static void AddPower(){
		// A slot whose hero name is empty gets no power-up item.
		if(!ParameterManager.topHeroName.Equals(string.Empty)){
			Instantiate(item_PowerUp, ParameterManager.pos_Top, Quaternion.identity);
		}
		if(!ParameterManager.centerHeroName.Equals(string.Empty)){
			Instantiate(item_PowerUp, ParameterManager.pos_Center, Quaternion.identity);
		}
		if(!ParameterManager.bottomHeroName.Equals(string.Empty)){
			Instantiate(item_PowerUp, ParameterManager.pos_Bottom, Quaternion.identity);
		}
		ParameterManager.skillPowerFactor = 3;//技击增加对象池子弹伤害,但只在技击持续时间有效
	}
}
