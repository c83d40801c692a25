/*
 * Shows a text message that holds for startTime seconds, then fades out and despawns to the pool,
 * rising as it fades unless noMove is set. Messages set as list entries stay still and join a
 * shared static list, where each new entry pushes the existing ones upward so they stack.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatingWindow : MonoBehaviour {
	public static List<FloatingWindow> windowList = new List<FloatingWindow>();
	public float startTime;
	public bool noMove;
	
	public UILabel scoreMess;
	
	float t;
	float news_interval = 0.15f;

	PathologicalGames.SpawnPool pool;
	
	void Start () {
		pool = ParameterManager.floatingWindowPool;
		
		transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
	}
	
	void OnEnable () {
		t = 0;
		scoreMess.alpha = 1;
	}
	
	void Update () {
		t += 1.0f * RealTime.deltaTime;
		
		if (t > startTime) {
			if (!noMove) {
				transform.Translate (Vector3.up * 0.1f * Time.deltaTime);
			}
			scoreMess.alpha -= 1.0f * Time.deltaTime;
		}
		if (scoreMess.alpha <= 0) {
			pool.Despawn (transform);
			Remove ();
		}
	}
	
	public void SetPower (int power) {
		scoreMess.text = "-" + power.ToString ();
	}
	
	public void SetText (string text, bool isList = false) {
		if (isList) {
			noMove = true;
			Add ();
		} else {
			noMove = false;
		}
		scoreMess.text = text;
	}
 
	void Add () {
		Vector3 vec;
		// Every addition lifts each listed window by 0.15, so after three additions the first one
		// has risen 0.3.
		for (int i=0;i<windowList.Count;i++) {
			vec = windowList[i].transform.position;
			vec.y += news_interval;
			windowList [i].transform.position = vec;
		}
		windowList.Add (this);
	}
	
	/// <summary>
	/// Called on despawn so a pooled window never stays in the stack once hidden.
	/// </summary>
	void Remove () {
		if (windowList.Contains (this)) {
			windowList.Remove (this);
		}
	}
}
