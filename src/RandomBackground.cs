/*
 * Spawns one background prefab, picked at random from the first levelUnlocked*2+1 entries, plus
 * one more entry once stageUnlocked reaches 6.
 */
using UnityEngine;

public class RandomBackground : MonoBehaviour {

	public GameObject[] backgroundPrefabs;
	private int _Random;

	// Use this for initialization
	void Start () {
		_Random = ParameterManager.levelUnlocked * 2;
		if (ParameterManager.stageUnlocked >= 6) {
			_Random++;
		}
		// Integer Random.Range excludes its upper bound. For example, levelUnlocked 2 with
		// stageUnlocked 6 gives _Random 5 and an index from 0 to 5, so the array needs _Random+1
		// entries.
		Instantiate(backgroundPrefabs[Random.Range(0, _Random+1)]);
	}
}
