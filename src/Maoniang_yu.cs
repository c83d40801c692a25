/*
 * Launches a pooled projectile with a random spin and a velocity based on its distance from
 * ParameterManager.blank_Pos. With followBlank set, each Ground hit relaunches it toward
 * blank_Pos's current x and counts toward bounceNum. Without it, only a collision with an object
 * named Right ends it.
 */
using UnityEngine;
using PathologicalGames;

public class Maoniang_yu : MonoBehaviour {
	SpawnPool spawnPool;
	public float force;
	private float _Distance;
	private int bounce;
	public int bounceNum;
	public bool followBlank;
	private bool isDespawn;
	Vector3 _Pos;
	Transform me;
	float _Force;
	Vector3 rotation;
	int _Angle;
	void Start () {
		spawnPool = PoolManager.Pools[ParameterManager.bullet_Maoniang_PoolName];
		me = transform;
	}
	void OnEnable(){
		_Angle = Random.Range(0,360);
		rotation.z =_Angle;
		transform.eulerAngles = rotation;
		bounce = 0;
		isDespawn = true;
		// With int arguments Random.Range excludes the upper bound, so _Force is always 1 here.
		_Force = Random.Range ( 1,2);
		_Distance = Vector3.Distance (transform.position,ParameterManager.blank_Pos);
		_Distance -=5;
		// Distance 8 gives velocity (0.9, force + 1).
		rigidbody2D.velocity = new Vector2 (_Distance*0.3f, force+_Force);
	}
	void OnCollisionEnter2D(Collision2D col)
	{
		if (followBlank) {
				if (col.transform.tag.Equals ("Ground")) {
						if (followBlank) {
								_Force = Random.Range ( 1,2);
								// This uses the signed x gap rather than the distance, so each
								// bounce heads toward blank_Pos: a gap of -5 gives x speed -2 and
								// y speed twice force.
								_Distance = ParameterManager.blank_Pos.x-transform.position.x;
								rigidbody2D.velocity = new Vector2 (_Distance*0.4f, force*2);
								}
						// The relaunch happens before the count check, so the final bounce sets a
						// velocity and then despawns.
						if (bounce >= bounceNum) {
							Despawn ();
						} else {
							bounce++;
						}
				}	
		}else {
				if(col.transform.name.Equals("Right"))
				{
				Despawn();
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
			SoundManager.instance.PlayOneShot(19);
			spawnPool.Despawn(transform);}
	}
}
