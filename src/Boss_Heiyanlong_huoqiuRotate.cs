/*
 * A weak point on a fireball's child. Each time its health changes, it turns the parent fireball
 * by z degrees, so every hit deflects the shot. At death it is despawned to the "Heiyanlong" pool.
 */
using UnityEngine;

public class Boss_Heiyanlong_huoqiuRotate : WeaknessData
{
	public float z;
	private Boss_Heiyanlong_huoqiu huoqiu;
	private float _Health;
	private PathologicalGames.SpawnPool pool;
	
	public override void OnEnable ()
	{
		base.OnEnable ();
		huoqiu = transform.parent.GetComponent<Boss_Heiyanlong_huoqiu> ();
		healthPoint = 500;
		_Health = healthPoint;
	}
	
	void Start ()
	{
		pool = PathologicalGames.PoolManager.Pools ["Heiyanlong"];
	}
	
	public override void Update ()
	{
		// Comparing with the last seen value catches any frame in which health changed. Several
		// hits in one frame give a single turn.
		if (_Health != healthPoint) {
			huoqiu.MoveRotate (z);
			_Health = healthPoint;
		}
	}

	public override void ToDeath ()
	{
		base.ToDeath ();
		pool.Despawn (transform);
	}
}
