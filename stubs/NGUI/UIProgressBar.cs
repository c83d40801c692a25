// Stand-in for the NGUI plug-in: progress bars, sliders and scroll bars, which hold a value from 0 to 1.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();

	float current;
	UIWidget foreground;

	/// <summary>From 0 to 1; a new value runs onChange.</summary>
	public float value
	{
		get { return current; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == current) return;
			current = v;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>The bar's filled part; when none is set, the first widget below the bar.</summary>
	public UIWidget foregroundWidget
	{
		get
		{
			if (foreground == null) foreground = GetComponentInChildren<UIWidget>();
			return foreground;
		}
		set { foreground = value; }
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
