// Stand-in for the NGUI plug-in: toggles (check boxes and radio groups).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A toggle holds a value; setting it to a new value runs onChange. Toggles with the same
/// non-zero group (an Inspector setting) form a radio group: turning one on turns the others off
/// first, and a click on the one that is on does nothing.
/// </summary>
public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> all = new List<UIToggle>();

	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool state;

	public bool value
	{
		get { return state; }
		set { Set(value); }
	}

	void Awake() { Register(); }
	void OnEnable() { Register(); }
	void OnDestroy() { all.Remove(this); }

	void Register()
	{
		if (!all.Contains(this)) all.Add(this);
	}

	void Set(bool on)
	{
		if (on == state) return;
		if (on && group != 0)
		{
			Register();
			foreach (UIToggle other in all.ToArray())
			{
				if (other == null) { all.Remove(other); continue; }
				if (other != this && other.group == group && other.state) other.Set(false);
			}
		}
		state = on;
		EventDelegate.Execute(onChange);
	}

	/// <summary>What a click does: flips the value, except a radio toggle that is already on.</summary>
	internal void Click()
	{
		if (group != 0 && state) return;
		Set(!state);
	}
}
