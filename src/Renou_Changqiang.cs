/*
 * Repeatedly runs a pooled unit through a wait-pick-dash cycle. After interval seconds it picks
 * the first boss, or else a random enemy. If the target is active, its collider is on, its x is
 * below 7 and it has the matching data component, the unit dashes to its position through iTween.
 * Enemy triggers touched on the way are counted. On arrival ToDaiji reports the count to
 * AchievementController, restores the pose and schedules the next search; a failed search retries
 * after another interval.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Renou_Changqiang : MonoBehaviour {
	public float speed;
	public float interval;
	Vector3 left = new Vector3(1,1,1);
	Vector3 right = new Vector3(1,-1,1);
	SkeletonAnimation anim;
	SpawnPool spawnPool;
	Transform me;
	Vector3 inputPos, objPos ,direction;
	GameObject target;
	GameObject[] enemyArray;
	GameObject[] bossArray;
	Object data;
	int killNum;

	// Use this for initialization
	void  Start () {
		spawnPool = PoolManager.Pools [ParameterManager.bullet_Renougongzhu_PoolName];
		anim = gameObject.GetComponentInChildren<SkeletonAnimation>();
		   }
	void OnEnable(){
		me = this.transform;
		// The collider is on only during a dash, so kills are counted only then.
		collider2D.enabled = false;
		me.localScale = right;
		// Flipped y scale with a 180-degree z turn is the same pose that ToDaiji restores after
		// each dash.
		me.rotation = new Quaternion (0, 0, 1, 0);
		killNum = 0;
		StartCoroutine(FindObject(interval));
	}
	void OnDisable(){
		// Stopping coroutines and tweens on disable ends any pending search or dash of a despawned
		// instance; OnEnable starts a fresh search.
		StopAllCoroutines();
		iTween.Stop(gameObject);
	}
	void OnTriggerEnter2D(Collider2D col){
		if (col.tag.Equals ("Enemy")) {
			killNum++;
				}
	}
	IEnumerator  FindObject(float interval)
	{
		yield return new WaitForSeconds(interval);
		// Destroyed entries compare equal to null in Unity, so the checks below reject them.
		enemyArray = ParameterManager.enemyArray.ToArray ();
		bossArray = ParameterManager.bossArray.ToArray ();
		target = null;data = null;
		if (bossArray.Length > 0) {
			 target = bossArray [0];
			if(target!=null){
			data = target.GetComponent<WeaknessData> ();
				}
		} else if (enemyArray.Length > 0) {
			 target = enemyArray [Random.Range (0, enemyArray.Length)];
			if(target!=null){
			data = target.GetComponent<EnemyData> ();
				}
		}
		if (target != null && target.activeSelf && target.collider2D.enabled) {
			if (target.transform.position.x < 7 && data != null) {
				anim.state.SetAnimation(0,"gongji",true);
				inputPos = target.transform.position;
				if(inputPos.x>me.position.x){
					me.localScale = right;
				}else me.localScale = left;
				objPos = transform.position;
				direction = inputPos - objPos;
				direction.z = 0;
				direction = direction.normalized;
				// transform.right points away from the target, and the y scale flip picks which
				// side is mirrored.
				transform.right = -direction;
				if(me.rotation.y == 1)
				{
					me.rotation = new Quaternion(0,0,1,0);
				}
				// iTween calls ToDaiji by name when the move completes, so renaming that method
				// breaks the cycle.
				iTween.MoveTo(gameObject,iTween.Hash("position",inputPos,"speed",speed,"easeType",iTween.EaseType.linear,"oncomplete","ToDaiji"));
				collider2D.enabled = true;
				SoundManager.instance.PlayOneShot(27);
				// The search stops here; the next one is started from ToDaiji.
				yield break;
					}
				}
		// Each failed search starts a new coroutine instead of looping, stopping any leftover
		// tween first.
		iTween.Stop(gameObject);
		StartCoroutine(FindObject(interval));
	}
	void ToDaiji()
	{
		collider2D.enabled  = false;
		AchievementController.GetInistance().SetChangqiangKill(killNum);
		killNum = 0;
		anim.state.SetAnimation(0,"daiji",true);
		me.localScale = right;
		me.rotation = new Quaternion(0,0,1,0);
		iTween.Stop(gameObject);
		StartCoroutine(FindObject(interval));
	}
	void Despawn()
	{
		spawnPool.Despawn(transform);
	}
	
}
