/*
 * Launches a pooled projectile with a random z spin and a velocity whose x part grows with
 * distance from ParameterManager.blank_Pos. It ends when it leaves x ≤ 10, y ≥ -5.3, touches a
 * Disorder, Enemy or Boss trigger, or hits Ground more than bounceNum times. Despawn then spawns
 * Lianjinshi_yan, plays a sound and returns it to the Lianjinshi pool.
 */
using UnityEngine;
using PathologicalGames;

public class Lianjinshi_jinengping : MonoBehaviour {
	SpawnPool spawnPool;
	public float force;
	private float _Distance;
	public float _MinRandom;
	public float _MaxRandom;
	private int bounce;
	public int bounceNum;
	private bool isDespawn;
	Vector3 _Pos;
	Transform me;
	float _Force;
	Vector3 rotation;
	int _Angle;
	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Lianjinshi_PoolName];
		me = transform;
	}
	void OnEnable(){
		_Angle = Random.Range(0,360);
		rotation.z =_Angle;
		transform.eulerAngles = rotation;
		bounce = 0;
		// isDespawn lets only the first of several exits in one life spawn the smoke and despawn.
		isDespawn = true;
		_Force = Random.Range ( _MinRandom,_MaxRandom);
		_Distance = Vector3.Distance (transform.position,ParameterManager.blank_Pos);
		// The same random _Force adds to both axes: distance 10 and _Force 1 give velocity (4,
		// force + 1).
		rigidbody2D.velocity = new Vector2 (_Distance*0.3f+_Force, force+_Force);
	}
	void FixedUpdate () {
		if(transform.position.x >10 || transform.position.y < -5.3 )
		{
			Despawn();
		}
	}
	void OnTriggerEnter2D ( Collider2D col)
	{
		if(col.transform.tag.Equals("Disorder")|| col.transform.tag.Equals("Enemy")||col.tag.Equals("Boss"))
		{
			Despawn();
		}
	}
	void OnCollisionEnter2D(Collision2D col)
	{	
		if (col.transform.tag.Equals("Ground")) {
			SoundManager.instance.PlayOneShot(18);
			// With bounceNum 2, the first two Ground hits raise bounce to 2 and the third
			// despawns.
			if(bounce >= bounceNum)
			{
				Despawn();
			}
			else 
			{
				bounce++;
			}
		}		
	}
	private void Despawn()
	{
		if(isDespawn)
		{
			isDespawn = false;
			_Pos = me.position;
			_Pos.z = -9;
			spawnPool.Spawn ("Lianjinshi_yan",_Pos,Quaternion.identity);
			SoundManager.instance.PlayOneShot(19);
			spawnPool.Despawn(transform);}
	}
}
