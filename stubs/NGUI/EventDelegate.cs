// Stand-in for the NGUI plug-in: EventDelegate, the callback lists of buttons, toggles, sliders and tweens.
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// One entry of a callback list such as UIButton.onClick: a code-added callback, or an Inspector
/// pair of a script and its method's name (Instantiate points the copy at the copy's script).
/// </summary>
[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback callback;
	UnityEngine.MonoBehaviour target;
	string methodName;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public EventDelegate(UnityEngine.MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public bool Execute()
	{
		if (callback == null && target == null) return false;
		if (callback != null) callback();
		else target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, null);
		return true;
	}

	public override string ToString()
	{
		return callback == null ? "(empty)" : callback.Method.DeclaringType.Name + "." + callback.Method.Name;
	}

	/// <summary>
	/// Calls the entries in order, as NGUI does: it walks the list itself, so when a callback
	/// changes the list (Set, Remove), the entry now at its place runs next, and one added at the
	/// end runs in the same call.
	/// </summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
			}
			++i;
		}
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate found = Find(list, callback);
		if (found != null) return found;
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	/// <summary>Replaces everything in the list with this one callback.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		list.Clear();
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		EventDelegate found = Find(list, callback);
		if (found == null) return false;
		list.Remove(found);
		return true;
	}

	static EventDelegate Find(List<EventDelegate> list, Callback callback)
	{
		foreach (EventDelegate d in list)
			if (d != null && d.callback == callback) return d;
		return null;
	}
}
