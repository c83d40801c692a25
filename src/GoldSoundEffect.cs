/*
 * Plays sound effect seID each time it is spawned and returns itself to the gold pool one second
 * later.
 */
using UnityEngine;
using System.Collections;

public class GoldSoundEffect : MonoBehaviour {
	public int seID;
	
	PathologicalGames.SpawnPool pool;
	
	void Awake () {
		pool = ParameterManager.goldPool;
	}

	void OnEnable () {
		StartCoroutine (DespawnThis ());
	}
	
	IEnumerator DespawnThis () {
		SoundManager.instance.PlayOneShot (seID);
		yield return new WaitForSeconds (1.0f);
		pool.Despawn (transform);
	}
}
