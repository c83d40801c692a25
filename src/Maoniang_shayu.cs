/*
 * Launches a pooled object under gravity toward ParameterManager.blank_Pos. Once its x passes the
 * blank_Pos x saved at enable, it freezes there and ShayuMove runs a timed sequence. shayu rises
 * from eight units below and shuihua shows at y = -4 for 0.8 seconds. Then youer hides, the
 * animation becomes bizui, and shayu sinks for one second before the object despawns.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Maoniang_shayu : MonoBehaviour {
	public Transform shayu,shuihua;
	public GameObject youer;
	public SkeletonAnimation anim; 
	SpawnPool spawnPool;
	private bool isDespawn,shaUp;
	float _Distance;
	Vector3 _pos,_blankPos;

	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Maoniang_PoolName];
	}
	void OnEnable(){
		isDespawn = true;
		rigidbody2D.gravityScale = 1;
		_blankPos=ParameterManager.blank_Pos;
		_Distance = Vector3.Distance(transform.position,ParameterManager.blank_Pos);
		_Distance -= 4;
		shayu.gameObject.SetActive(false);
		shuihua.gameObject.SetActive(false);
		// x speed is distance minus 4, so at distance 4 it goes straight up at 7 and closer starts
		// move left.
		rigidbody2D.velocity = new Vector2(_Distance,7);

		// The open-mouth animation and youer are restored only if the last run hid youer.
		if (!youer.activeSelf) {
			anim.state.SetAnimation(0,"zhangzui",true);
			youer.SetActive(true);
				}
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.position.x > _blankPos.x){
			Shayu();
		}
	}
	void Shayu()
	{
		// gravityScale works as a run-once flag: the first frame past blank_Pos zeroes it, stores
		// the stop point and starts ShayuMove. Later frames only pin the position and ease shayu.
		if (rigidbody2D.gravityScale != 0) {
			rigidbody2D.gravityScale=0;
			_pos = transform.position;
			StartCoroutine(ShayuMove());
				}
		transform.position = _pos;
		if(shaUp){
			// Lerp by a frame-scaled fraction closes part of the remaining gap each frame, so the
			// rise at factor 5 is quick and slows near zero, while the sink at factor 1 is slower.
			shayu.localPosition = Vector3.Lerp(shayu.localPosition,Vector3.zero,Time.deltaTime*5);
				}
		else {
			shayu.localPosition = Vector3.Lerp(shayu.localPosition,new Vector3(0,-8,0),Time.deltaTime*1f);
				}
	}
	IEnumerator ShayuMove(){
		
		shayu.localPosition = new Vector3(0,-8,0);
		shayu.gameObject.SetActive(true);
		shuihua.position = new Vector3(_pos.x,-4,0);
		shuihua.gameObject.SetActive(true);
		shaUp = true;

		yield return new WaitForSeconds(0.8f);
		
		shuihua.gameObject.SetActive(false);
		youer.SetActive(false);
		anim.state.SetAnimation(0,"bizui",true);
		shaUp = false;
		yield return new WaitForSeconds(1f);
		Despawn();
	}	

	void Despawn()
	{
		if (isDespawn) {
				isDespawn = false;
				SoundManager.instance.PlayOneShot(19);
				spawnPool.Despawn(transform);
				}
	}
}
