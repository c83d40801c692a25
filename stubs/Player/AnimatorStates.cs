// Stand-in for the Unity player: an Animator Controller asset (its states, their clips' lengths and animation events) played on the object's Animator.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The controller of the Animator on this object, as the prefab holds it: states written
	/// "name:seconds:next|Method@time|...". The first state plays when the object is enabled; a
	/// state ends after its length and goes on to next (with none it holds its last frame).
	/// SetTrigger(name), or SetBool(name, true), on the Animator enters the state of that name.
	/// An event calls the method on the object's scripts, as an animation event does. Time runs on
	/// scaled time, at the Animator's speed, while the Animator is enabled.
	/// </summary>
	public class AnimatorStates : MonoBehaviour
	{
		public string[] states = new string[0];

		Animator animator;
		string current;
		float time;
		bool holding;
		readonly HashSet<string> boolsEntered = new HashSet<string>();

		/// <summary>The state playing now.</summary>
		public string Current { get { return current; } }

		void Awake()
		{
			animator = GetComponent<Animator>();
		}

		void OnEnable()
		{
			boolsEntered.Clear();
			if (states.Length > 0) Enter(Name(states[0]));
		}

		void Update()
		{
			if (animator == null || !animator.enabled || current == null) return;
			if (animator.lastTrigger != null)
			{
				string trigger = animator.lastTrigger;
				animator.lastTrigger = null;
				if (Find(trigger) != null) Enter(trigger);
			}
			foreach (KeyValuePair<string, bool> b in new List<KeyValuePair<string, bool>>(animator.bools))
			{
				if (!b.Value) boolsEntered.Remove(b.Key);
				else if (Find(b.Key) != null && boolsEntered.Add(b.Key)) Enter(b.Key);
			}
			Play(Time.deltaTime * animator.speed);
		}

		void Enter(string name)
		{
			current = name;
			time = 0;
			holding = false;
			// The events at the start of the clip.
			Fire(-1, 0);
		}

		void Play(float delta)
		{
			if (holding || delta <= 0) return;
			string[] parts = Find(current).Split('|')[0].Split(':');
			float length = float.Parse(parts[1], CultureInfo.InvariantCulture);
			float from = time;
			time = System.Math.Min(time + delta, length);
			string playing = current;
			Fire(from, time);
			if (current != playing || time < length) return;
			if (parts.Length > 2 && parts[2] != "") Enter(parts[2]);
			else holding = true;
		}

		// The events of the current state with a time in (from, to].
		void Fire(float from, float to)
		{
			string playing = current;
			string[] events = Find(current).Split('|');
			for (int i = 1; i < events.Length && current == playing && gameObject.activeInHierarchy; i++)
			{
				string[] e = events[i].Split('@');
				float at = float.Parse(e[1], CultureInfo.InvariantCulture);
				if (at > from && at <= to) gameObject.SendMessage(e[0]);
			}
		}

		string Find(string name)
		{
			foreach (string s in states)
				if (Name(s) == name) return s;
			return null;
		}

		static string Name(string state)
		{
			return state.Split('|')[0].Split(':')[0];
		}
	}
}
