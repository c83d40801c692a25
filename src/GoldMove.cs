/*
 * A gold coin is launched with a random sideways and upward velocity and registers itself in a
 * shared object list. After two seconds it turns off its collider and flies straight to the gold
 * position. On arrival it adds goldNum to battle gold, spawns sound and burst effects, and returns
 * to the pool.
 */
using UnityEngine;
using System.Collections;

public class GoldMove : MonoBehaviour {
	public float force;
	public float flySpeed;
	public int goldNum;

	public static float _Force;
	public static float _Jump;

	Vector3 playerPos;

	PathologicalGames.SpawnPool goldPool;

	void Start () {
		playerPos = ParameterManager.goldPos;
		goldPool = ParameterManager.goldPool;
	}

	void OnEnable () {
		_Force = Random.Range (-force, force);
		// The integer overload excludes the maximum, so the upward speed is 2, 3 or 4.
		_Jump = Random.Range (2, 5);
		rigidbody2D.velocity = new Vector2 (_Force, _Jump);

		collider2D.enabled = true;

		StartCoroutine (Fly ());

		ParameterManager.otherArray.Add (gameObject);
	}

	void OnDisable () {
		// Stopping the tween and coroutine on despawn keeps a reused coin from flying or being
		// credited twice.
		iTween.Stop (gameObject);
		StopAllCoroutines ();
		ParameterManager.otherArray.Remove (gameObject);
	}

	public void OnCollisionEnter2D (Collision2D col) {
		if (col.transform.tag.Equals ("Ground")) {
			goldPool.Spawn ("GoldbengSE");
		}
	}
	
	IEnumerator Fly () {
		yield return new WaitForSeconds (2.0f);
		collider2D.enabled = false;
		iTween.MoveTo (gameObject, iTween.Hash("x", playerPos.x, "y", playerPos.y, "speed", flySpeed, "easeType", iTween.EaseType.linear, "oncomplete", "GetGold"));
	}

	void GetGold () {
		ParameterManager.SetBattleGold (goldNum);
		goldPool.Spawn ("GoldBaozhaSE");
		goldPool.Spawn ("JinbiBaozha", ParameterManager.goldBoomPos, Quaternion.identity);
		goldPool.Despawn (transform);
	}
}
