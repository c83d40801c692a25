/*
 * Throws a pooled object toward ParameterManager.blank_Pos. On touching Ground it turns kinematic
 * and then creeps along its local left axis each physics step until x < -10 despawns it. While
 * kinematic, every Spine event from its skeleton runs CloseCol, which shows col for one second.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Maoniang_zhangyu : MonoBehaviour {
	SpawnPool spawnPool;
	private float _Force;
	private float _Distance;
	public float force;
	public GameObject col;
	private bool isDespawn;
	SkeletonAnimation anim;
	
	void Start () {
		spawnPool = PoolManager.Pools [ParameterManager.bullet_Maoniang_PoolName];
		anim = GetComponentInChildren<SkeletonAnimation> ();
		// The handler is attached once in Start, so reuse from the pool does not add more
		// subscriptions.
		anim.state.Event += Spine_Event;
	}
	void OnEnable(){
		isDespawn = true;
		// A reused instance may come back kinematic from its last landing, so physics is switched
		// back on here.
		rigidbody2D.isKinematic = false;
		col.SetActive (false);
		_Force = Random.Range (1, 2);
		_Distance = Vector3.Distance(transform.position,ParameterManager.blank_Pos);
		_Distance -= 5;
		// _Force is always 1 because the int Random.Range excludes 2; distance 7 gives velocity
		// (1.4, force + 1).
		rigidbody2D.velocity = new Vector2 (_Distance*0.7f, force+_Force);
	}
	void FixedUpdate()
	{
		if (rigidbody2D.isKinematic) {
				transform.Translate(transform.right*-1*Time.deltaTime);
				}
		if (transform.position.x < -10) {
			Despawn();
						}
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.transform.tag.Equals ("Ground")) {
				rigidbody2D.isKinematic = true;
						}
	}
	void Despawn()
	{
		if (isDespawn) {
			isDespawn = false;
			spawnPool.Despawn(transform);
				}
	}

	public void Spine_Event(Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
		if (rigidbody2D.isKinematic) {
			StartCoroutine(CloseCol());		
				}
	}
	IEnumerator CloseCol()
	{
		col.SetActive(true);
		yield return new WaitForSeconds(1f);
		col.SetActive(false);
	}
}
