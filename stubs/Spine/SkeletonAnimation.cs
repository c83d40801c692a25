// Stand-in for the Spine Unity runtime: the skeleton components (nothing is drawn; the state plays each frame).
using UnityEngine;

/// <summary>A skeleton drawn from its data asset; here it only holds the asset.</summary>
public class SkeletonRenderer : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;
}

/// <summary>
/// A skeleton with an animation state. Each object gets its own state: a copy made by Instantiate
/// starts with the original's current animations and none of its event handlers.
/// </summary>
public class SkeletonAnimation : SkeletonRenderer
{
	public float timeScale = 1;

	Spine.AnimationState animationState;

	public Spine.AnimationState state
	{
		get
		{
			if (animationState == null || !ReferenceEquals(animationState.owner, this))
				animationState = new Spine.AnimationState(this, animationState);
			return animationState;
		}
	}

	void Update()
	{
		state.Update(Time.deltaTime * timeScale);
	}
}
