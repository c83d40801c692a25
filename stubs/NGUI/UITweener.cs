// Stand-in for the NGUI plug-in: tweens (UITweener, TweenAlpha, TweenPosition, TweenScale).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a value from "from" (factor 0) to "to" (factor 1) over duration seconds. The component is
/// enabled while it plays: an enabled tween plays on its own, as in Unity, so a tween that should
/// wait for code starts disabled. On reaching its end it disables itself and runs onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	/// <summary>True: runs on unscaled time, so it plays while the game is paused.</summary>
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	bool forward = true;

	/// <summary>Where the tween is, from 0 (from) to 1 (to).</summary>
	public float tweenFactor
	{
		get { return factor; }
		set { factor = Mathf.Clamp01(value); OnUpdate(factor); }
	}

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float step = duration > 0f ? dt / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		OnUpdate(factor);
		if (forward ? factor >= 1f : factor <= 0f)
		{
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool playForward)
	{
		forward = playForward;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction: from when playing forward, to in reverse.</summary>
	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		OnUpdate(factor);
	}

	/// <summary>Applies the value at this factor.</summary>
	protected abstract void OnUpdate(float f);
}

/// <summary>Fades the object's widget (UIRect).</summary>
public class TweenAlpha : UITweener
{
	public float from;
	public float to = 1f;

	float held = 1f;

	public float value
	{
		get
		{
			UIRect rect = GetComponent<UIRect>();
			return rect != null ? rect.alpha : held;
		}
		set
		{
			held = value;
			UIRect rect = GetComponent<UIRect>();
			if (rect != null) rect.alpha = value;
		}
	}

	protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}

/// <summary>Moves the object's localPosition.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

/// <summary>Scales the object (localScale).</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
