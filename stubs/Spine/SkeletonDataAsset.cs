// Stand-in for the Spine Unity runtime: the skeleton and atlas data assets (no data is read).
using UnityEngine;

/// <summary>A skeleton's data: its JSON and its atlas.</summary>
public class SkeletonDataAsset : Object
{
	public AtlasAsset atlasAsset;
	public TextAsset skeletonJSON;
}

/// <summary>A texture atlas of a skeleton.</summary>
public class AtlasAsset : Object
{
}
