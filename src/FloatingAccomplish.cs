/*
 * Shows a two-line text popup that waits startTime seconds, fades its background out, then
 * despawns itself to the floating window pool.
 */
using UnityEngine;

public class FloatingAccomplish : MonoBehaviour {
	public float startTime;

	public UISprite background;
	public UILabel accomplish;
	public UILabel accomplish2;
	
	float t;

	PathologicalGames.SpawnPool pool;
	
	void Start () {
		pool = ParameterManager.floatingWindowPool;
		
		transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}

	void OnEnable () {
		t = 0;
		background.alpha = 1;
	}
	
	void Update () {
		t += 1.0f * RealTime.deltaTime;
		
		if (t > startTime) {
			// The fade uses scaled time, so it stalls while the time scale is zero.
			background.alpha -= 1.0f * Time.deltaTime;
		}
		if (background.alpha <= 0) {
			pool.Despawn (transform);
		}
	}
	
	public void SetText (string text, string description) {
		accomplish.text = text;
		accomplish2.text = description;
	}
}
