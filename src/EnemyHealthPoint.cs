/*
 * Spawns a health bar under the enemy, reads its max health on enable, and each physics step
 * scales the bar's first child horizontally by the remaining health fraction.
 */
using UnityEngine;

public class EnemyHealthPoint : MonoBehaviour {
	EnemyData data;
	float maxHealth;
	Transform point;
	Vector3 scale;
	Vector3 position;
	GameObject bar;

	void Awake () {
		scale = Vector3.one;
		position = new Vector3 (-1.1f, 1.2f, -3.0f);
		bar = Instantiate (Resources.Load("Prefabs/Object/EnemyHealthPoint")) as GameObject;
		bar.transform.SetParent (transform);
		bar.transform.localPosition = position;
		point = bar.transform.GetChild(0);
	}

	void OnEnable () {
		data = GetComponent <EnemyData> ();
		maxHealth = data.maxHealthPoint;
	}

	void FixedUpdate () {
		// For example, 30 of 120 health gives an x scale of 0.25; negative health is clamped to
		// zero.
		scale.x = data.healthPoint / maxHealth;
		if (scale.x < 0) {
			scale.x = 0;
		}
		point.localScale = scale;
	}
}
