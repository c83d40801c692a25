/*
 * Plays a one-shot sound on every enable except the first one.
 */
using UnityEngine;

public class EnemyMake : MonoBehaviour {
	bool isFirst;

	void Awake () {
		isFirst = false;
	}

	void OnEnable () {
		if (isFirst) {
			SoundManager.instance.PlayOneShot (4);
		} else {
			isFirst = true;
		}
	}
}
