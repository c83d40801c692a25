/*
 * Throws a pooled projectile with a random z spin. Its x speed comes from distance to
 * ParameterManager.blank_Pos minus 5, and its y speed is force plus a random amount. It ends when
 * it leaves the play area, touches a Disorder, Enemy or Boss trigger, or hits Ground more than
 * bounceNum times. Despawn then spawns effects chosen by the AttackMode of
 * ParameterManager.heroMessage[1], plays a sound and returns to the Lianjinshi pool.
 */
using UnityEngine;
using PathologicalGames;

public class Lianjinshi_pingzi : MonoBehaviour {
	SpawnPool spawnPool;
	AttackMode mode;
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
		// Start runs once per instance, so a pooled copy keeps the mode it read when created,
		// across every respawn.
		mode = ParameterManager.heroMessage [1].mode;
		me = transform;
	}
	void OnEnable(){
		_Angle = Random.Range(0,360);
		rotation.z =_Angle;
		transform.eulerAngles = rotation;
		bounce = 0;
		isDespawn = true;
		_Force = Random.Range ( _MinRandom,_MaxRandom);
		_Distance = Vector3.Distance (transform.position,ParameterManager.blank_Pos);
		_Distance -=5;
		// Subtracting 5 makes near throws go backwards: distance 3 gives x speed -1.2, distance 10
		// gives 3.
		rigidbody2D.velocity = new Vector2 (_Distance*0.6f, force+_Force);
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
		// The flag keeps a trigger and a Ground hit in the same life from spawning effects twice.
		if(isDespawn)
		{
			isDespawn = false;
			_Pos = me.position;
			_Pos.z = -9;
			// ExtendMode1 spawns two objects, the second at z = -5 rather than -9; any unlisted
			// mode spawns nothing but still despawns.
			switch (mode) {
			case AttackMode.DefaultMode:
					spawnPool.Spawn ("Lianjinshi_yan",_Pos,Quaternion.identity);
					break;
			case AttackMode.ExtendMode1:
					spawnPool.Spawn ("Lianjinshi_ranshao_baozha",_Pos,Quaternion.identity);
					_Pos.z = -5;
					spawnPool.Spawn ("Ranshaoquyu",_Pos,Quaternion.identity);
					break;
			case AttackMode.ExtendMode2:
					spawnPool.Spawn ("Lianjinshi_bingdong_baozha",_Pos,Quaternion.identity);
					break;
						}
			SoundManager.instance.PlayOneShot(19);
			spawnPool.Despawn(transform);}
	}
}
