// Stand-in for the NGUI plug-in: NGUITools.AddChild and RealTime.
using UnityEngine;

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, at the parent's origin with scale 1.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.SetParent(parent.transform, false);
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}

/// <summary>Frame time that ignores Time.timeScale, so it runs on while the game is paused.</summary>
public static class RealTime
{
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
