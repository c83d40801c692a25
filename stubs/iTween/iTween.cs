// Stand-in for the iTween plug-in: MoveTo moves an object in straight lines, then calls its oncomplete method.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each MoveTo adds one of these to the moved object; its Update moves the object by Time.deltaTime
/// (so time scale and pausing count) and it removes itself when done or stopped. A new MoveTo
/// stops the object's running one, and so does deactivating the object.
/// Keys (any case): position (Vector3 or Transform), x, y, z, path (Vector3[] or Transform[],
/// followed point by point), time (seconds, default 1) or speed (units a second), delay,
/// islocal, oncomplete, oncompletetarget, oncompleteparams. Every ease moves linearly.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear
	}

	// Not copied by Instantiate: a copy of a moving object does not move.
	[NonSerialized] Dictionary<string, object> args;
	[NonSerialized] Vector3[] points;
	[NonSerialized] float[] lengths;
	[NonSerialized] float totalLength;
	[NonSerialized] float duration;
	[NonSerialized] float elapsed;
	[NonSerialized] float delay;
	[NonSerialized] bool isLocal;
	[NonSerialized] bool started;
	[NonSerialized] bool running;
	[NonSerialized] bool paused;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween.Hash: an odd number of arguments");
			return hash;
		}
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (target == null)
			return;
		Stop(target);
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(args);
	}

	/// <summary>Ends the object's tweens where they are, without calling oncomplete.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null)
			return;
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.End();
	}

	public static void Pause(GameObject target)
	{
		if (target == null)
			return;
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.paused = true;
	}

	public static void Resume(GameObject target)
	{
		if (target == null)
			return;
		foreach (iTween tween in target.GetComponents<iTween>())
			tween.paused = false;
	}

	void Setup(Hashtable hash)
	{
		args = new Dictionary<string, object>();
		if (hash != null)
			foreach (DictionaryEntry entry in hash)
				if (entry.Key != null)
					args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		delay = args.ContainsKey("delay") ? ToFloat(args["delay"]) : 0f;
		running = true;
		if (delay <= 0)
			Begin();
	}

	// Takes the start position and works out the points and the duration.
	void Begin()
	{
		started = true;
		Vector3 from = Position;
		List<Vector3> list = new List<Vector3>();
		list.Add(from);
		object path;
		if (args.TryGetValue("path", out path) && path != null)
		{
			if (path is Vector3[])
				list.AddRange((Vector3[])path);
			else if (path is Transform[])
				foreach (Transform t in (Transform[])path)
					list.Add(isLocal ? t.localPosition : t.position);
		}
		else
		{
			Vector3 to = from;
			object position;
			if (args.TryGetValue("position", out position) && position != null)
			{
				if (position is Transform)
					to = isLocal ? ((Transform)position).localPosition : ((Transform)position).position;
				else
					to = (Vector3)position;
			}
			if (args.ContainsKey("x")) to.x = ToFloat(args["x"]);
			if (args.ContainsKey("y")) to.y = ToFloat(args["y"]);
			if (args.ContainsKey("z")) to.z = ToFloat(args["z"]);
			list.Add(to);
		}
		points = list.ToArray();
		lengths = new float[points.Length];
		totalLength = 0;
		for (int i = 1; i < points.Length; i++)
		{
			lengths[i] = Vector3.Distance(points[i - 1], points[i]);
			totalLength += lengths[i];
		}
		if (args.ContainsKey("time"))
			duration = ToFloat(args["time"]);
		else if (args.ContainsKey("speed"))
		{
			float speed = ToFloat(args["speed"]);
			duration = speed > 0 ? totalLength / speed : 0f;
		}
		else
			duration = 1f;
		elapsed = 0;
	}

	void Start()
	{
		if (!running)
			Destroy(this);
	}

	void Update()
	{
		if (!running || paused)
			return;
		float dt = Time.deltaTime;
		if (!started)
		{
			delay -= dt;
			if (delay > 0)
				return;
			Begin();
			dt = -delay;
		}
		elapsed += dt;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Position = PointAt(t);
		if (t >= 1f)
			Complete();
	}

	void OnDisable()
	{
		End();
	}

	void Complete()
	{
		End();
		object method;
		if (!args.TryGetValue("oncomplete", out method) || method == null || method.ToString() == "")
			return;
		object target;
		GameObject receiver = args.TryGetValue("oncompletetarget", out target) && target is GameObject ? (GameObject)target : gameObject;
		object value;
		args.TryGetValue("oncompleteparams", out value);
		if (receiver != null)
			receiver.SendMessage(method.ToString(), value, SendMessageOptions.DontRequireReceiver);
	}

	void End()
	{
		if (!running)
			return;
		running = false;
		Destroy(this);
	}

	// The point at fraction t of the whole way, along the path's straight pieces.
	Vector3 PointAt(float t)
	{
		if (t >= 1f || totalLength <= 0)
			return points[points.Length - 1];
		float distance = t * totalLength;
		for (int i = 1; i < points.Length; i++)
		{
			if (distance <= lengths[i])
				return Vector3.Lerp(points[i - 1], points[i], lengths[i] > 0 ? distance / lengths[i] : 1f);
			distance -= lengths[i];
		}
		return points[points.Length - 1];
	}

	Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set
		{
			if (isLocal)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	static float ToFloat(object value)
	{
		return Convert.ToSingle(value);
	}
}
