/*
 * Moves a unit between a target and a home point. While a locked target is active, has its
 * collider on and sits at x below 7, it moves each physics step toward a point 0.7 units beside it
 * on the near side. There it plays gongji within 1.5 units and yidong otherwise. Without such a
 * target it rescans every 0.1 seconds and walks back to myPos, saved at enable. Damage is dealt on
 * Spine events, whose rate follows hero 4's speed through timeScale.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
	public class Renou_Jianshi : MonoBehaviour {
		public float speed;
		public Transform trans;
		SkeletonAnimation anim;
		Object data;
		static Dictionary<string,int> dt;
		EnemyData enemy;
		WeaknessData weakness;
		Vector3 _Pos,myPos;
		GameObject target;
		GameObject[] enemyArray;
		GameObject[] bossArray;
		Quaternion quaternion = new Quaternion(0,0,0,0);
		float dis;
		float attackSpeed;
		float spacing = 0;
		float findTime=0;
		int _Normalized;
		bool locked=false;
		
		// Use this for initialization
		void Start () {
			anim = gameObject.GetComponentInChildren<SkeletonAnimation>();
			anim.state.Event += Spine_Event;
			// Speed 150 gives timeScale 1.5, so animations and their damage events run 1.5 times
			// as fast.
			attackSpeed = ParameterManager.heroAttribute [4].speed / 100f;
			anim.timeScale = attackSpeed;
		}
		void OnEnable(){myPos = transform.position;findTime=0;FindObject ();}
		void FixedUpdate () {
			if (locked && target != null && target.activeSelf && target.collider2D.enabled) {
				if (target.transform.position.x < 7 && data!=null) {
					_Pos = target.transform.position;
					// Standing 0.7 units off the target on the side the unit comes from keeps it
					// from walking through the target.
					if(transform.position.x > _Pos.x){
						Turn(1);spacing = 0.7f;
					}else
					{
						Turn(0);
						spacing = -0.7f;
					}
					_Pos.x += spacing;
					_Pos.z = -2;
					Move(_Pos);
					if(Vector3.Distance(transform.position,_Pos)<1.5f){
						// SetAnimation runs only when the state's ToString differs from the wanted
						// name, so a matching loop is not restarted each step.
						if(!anim.state.ToString().Equals("gongji")){anim.state.SetAnimation (0,"gongji",true);}
					}
					else{
						if(!anim.state.ToString().Equals("yidong")){anim.state.SetAnimation (0,"yidong",true);}
							}
					// Returning here skips the rescan, so a live target stays locked until it
					// fails a check.
					return ;}
			}
			findTime +=Time.deltaTime;
			if (findTime > 0.1f) {
				findTime=0;
				FindObject();}
			Move(myPos);
			// Right of home shows yidong; at home or left of it, even while walking right, daiji
			// shows.
			if(transform.position.x > myPos.x){
				Turn(1);
				if(!anim.state.ToString().Equals("yidong")){anim.state.SetAnimation (0,"yidong",true);
				}
			}else
			{
				Turn(0);
				if(!anim.state.ToString().Equals("daiji")){anim.state.SetAnimation (0,"daiji",true);
				}
			}
		}
		void Turn(int i){
			// quaternion.y of 1 with the other components 0 flips the sprite 180 degrees around y,
			// which mirrors it; y of 0 with w of 1 is no turn.
			quaternion.y = i;
			quaternion.w = 1 - i;
			trans.rotation = quaternion;
				}
		void Move(Vector3 v){
			transform.position = Vector3.MoveTowards(transform.position,v,speed*Time.deltaTime);
		}
		/// <summary>
		/// An empty list or a null pick leaves locked false, which sends FixedUpdate down the
		/// return path.
		/// </summary>
		void  FindObject()
		{
			target = null;
			data = null;
			locked = false;
				enemyArray = ParameterManager.enemyArray.ToArray();
				bossArray = ParameterManager.bossArray.ToArray ();
			if (bossArray.Length>0) {
				target = bossArray[0];
				if(target!=null){
					data = target.GetComponent<WeaknessData>();
					locked = true;}
			} else if (enemyArray.Length > 0) {
				target = enemyArray [UnityEngine.Random.Range (0,enemyArray.Length)];
				
				if(target!=null){
					data = target.GetComponent<EnemyData>();
					locked = true;}
			} 
		}
		void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
		{
			// data is a UnityEngine.Object, whose bool test is false when it is null or destroyed.
			// The listed runtime type names are cast to WeaknessData, and every other type to
			// EnemyData; both take HeroAttack(4, 1).
			if (data) {
				switch(data.GetType().ToString()){
				case "Boss_Shijuren_Shitou":
				case "Boss_Yaosai_Zhongnu":
				case "Boss_Yaosai_Huopao":
				case "Enemy_GoldEnemyHuowu":
				case "Boss_Heiyanlong":
				case "Boss_Heiyanlong_huoqiuRotate":
				case "Boss_Heiyanlong_huolongguo":
				case "Bullet_Feikongting":
						weakness = (WeaknessData)data;
						weakness.SetHealth(ParameterManager.HeroAttack(4,1));
						break;
				default :
						enemy = (EnemyData)data;
						enemy.SetHealth(ParameterManager.HeroAttack(4,1));
						break;
					}
					SoundManager.instance.PlayOneShot(26);
							}
		}
	}
