// Stand-in for the Spine runtime: animation state, track entries and events (no bones move: each animation plays its length and fires its event keyframes).
using System.Collections.Generic;

namespace Spine
{
	/// <summary>
	/// The animations set on a skeleton's tracks. SetAnimation makes an animation the current one
	/// of its track; it stays current until another is set. ToString gives the current animation's
	/// name. Update plays each track through the animation's length in the skeleton's data (a
	/// looping one starts over) and fires the event keyframes it passes.
	/// </summary>
	public class AnimationState
	{
		public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

		public event EventDelegate Event;

		// The skeleton this state belongs to (null for a free-standing state).
		internal SkeletonAnimation owner;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();

		public AnimationState() { }

		internal AnimationState(SkeletonAnimation owner, AnimationState copyFrom)
		{
			this.owner = owner;
			if (copyFrom != null)
				foreach (TrackEntry entry in copyFrom.tracks)
					if (entry != null)
						SetAnimation(entry.TrackIndex, entry.Animation, entry.Loop);
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (tracks.Count <= trackIndex)
				tracks.Add(null);
			TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
			tracks[trackIndex] = entry;
			return entry;
		}

		/// <summary>Moves every track on by delta seconds and fires the events passed.</summary>
		public void Update(float delta)
		{
			if (owner == null || owner.skeletonDataAsset == null || delta <= 0)
				return;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry entry = tracks[i];
				Animation a;
				if (entry == null || !owner.skeletonDataAsset.animations.TryGetValue(entry.Animation, out a) || a.duration <= 0)
					continue;
				float from = entry.Time, to = from + delta;
				if (!entry.Loop)
					to = System.Math.Min(to, a.duration);
				entry.Time = entry.Loop ? to % a.duration : to;
				foreach (KeyValuePair<float, string> e in a.events)
				{
					// The keyframe at t is passed in each cycle whose time t+k*duration lies in (from, to].
					for (float t = e.Key; t <= to; t += a.duration)
					{
						if (t > from && tracks[i] == entry)
							FireEvent(i, e.Value);
						if (!entry.Loop)
							break;
					}
				}
			}
		}

		/// <summary>
		/// Raises an event of the animation on track 0, as the animation's keyframe would: for the
		/// start program and tests.
		/// </summary>
		public void FireEvent(string name)
		{
			FireEvent(0, name);
		}

		public void FireEvent(int trackIndex, string name)
		{
			EventDelegate handlers = Event;
			if (handlers != null)
				handlers(this, trackIndex, new Spine.Event(new EventData(name)));
		}

		/// <summary>The current animations' names, track by track ("" when none is set).</summary>
		public override string ToString()
		{
			List<string> names = new List<string>();
			foreach (TrackEntry entry in tracks)
				if (entry != null)
					names.Add(entry.Animation);
			return string.Join(", ", names);
		}
	}

	/// <summary>An animation set on a track.</summary>
	public class TrackEntry
	{
		public readonly int TrackIndex;
		public readonly string Animation;
		public bool Loop;
		/// <summary>Seconds played in the current cycle.</summary>
		public float Time;

		public TrackEntry(int trackIndex, string animation, bool loop)
		{
			TrackIndex = trackIndex;
			Animation = animation;
			Loop = loop;
		}

		public override string ToString()
		{
			return Animation;
		}
	}

	/// <summary>An animation's length and its event keyframes (time, name).</summary>
	public class Animation
	{
		public readonly float duration;
		public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();

		public Animation(float duration)
		{
			this.duration = duration;
		}
	}

	/// <summary>An event keyframe of an animation.</summary>
	public class Event
	{
		public readonly EventData Data;

		public Event(EventData data)
		{
			Data = data;
		}

		public override string ToString()
		{
			return Data.Name;
		}
	}

	public class EventData
	{
		public readonly string Name;

		public EventData(string name)
		{
			Name = name;
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
