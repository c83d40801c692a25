// Stand-in for the NGUI plug-in: TypewriterEffect, which types out its label's text.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Types the UILabel on its object at charsPerSecond (on unscaled time). The label keeps its whole
/// text; only the progress is counted. When all of it is typed, or on Finish(), onFinished runs
/// once. It starts again when enabled and on ResetToBeginning().
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 20;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float typed;
	bool active;

	public bool isActive { get { return active; } }

	int length
	{
		get
		{
			UILabel label = GetComponent<UILabel>();
			return label == null || label.text == null ? 0 : label.text.Length;
		}
	}

	void OnEnable() { ResetToBeginning(); }

	public void ResetToBeginning()
	{
		typed = 0f;
		active = true;
	}

	/// <summary>Shows the whole text at once and runs onFinished, if still typing.</summary>
	public void Finish()
	{
		if (!active) return;
		active = false;
		typed = length;
		EventDelegate.Execute(onFinished);
	}

	void Update()
	{
		if (!active) return;
		typed += System.Math.Max(1, charsPerSecond) * Time.unscaledDeltaTime;
		if (typed >= length) Finish();
	}
}
