// Stand-in for the Spine Unity runtime: the skeleton and atlas data assets (no file is read: the start program gives the animations).
using System.Collections.Generic;
using UnityEngine;

/// <summary>A skeleton's data: its JSON and its atlas, and the animations the JSON would hold.</summary>
public class SkeletonDataAsset : Object
{
	public AtlasAsset atlasAsset;
	public TextAsset skeletonJSON;
	/// <summary>Each animation's length and event keyframes, by name.</summary>
	public readonly Dictionary<string, Spine.Animation> animations = new Dictionary<string, Spine.Animation>();

	/// <summary>Adds an animation of the given length with its events, each "name@time".</summary>
	public SkeletonDataAsset Add(string animation, float duration, params string[] events)
	{
		Spine.Animation a = new Spine.Animation(duration);
		foreach (string e in events)
		{
			string[] parts = e.Split('@');
			a.events.Add(new KeyValuePair<float, string>(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), parts[0]));
		}
		animations[animation] = a;
		return this;
	}
}

/// <summary>A texture atlas of a skeleton.</summary>
public class AtlasAsset : Object
{
}
