/*
 * Mirrors and nudges a Spine skeleton. Start flips it horizontally, SpineFlipX toggles the flip on
 * each call, and SpineMoveX shifts the object's local x by the given amount.
 */
using UnityEngine;
using Spine.Unity;

namespace Fenremex.App.Battle
{
public class SpineFlipper : MonoBehaviour {

	SkeletonAnimator skeletonAnimator;

	public int xMove;

	bool onoff = true;
	   
	void Start()
	{

		var skeletonUtility = GetComponent<SkeletonUtility>();
		// The cast throws if the utility's skeleton component is not a SkeletonAnimator.
		skeletonAnimator = (SkeletonAnimator)skeletonUtility.skeletonAnimation;

		skeletonAnimator.skeleton.FlipX = true;

	}

	public void SpineFlipX()
	{
		// onoff starts true, so the first call sets FlipX false, undoing Start's flip, and the
		// next call sets it true again.
		skeletonAnimator.skeleton.FlipX = !onoff;
		onoff = !onoff;
	}

	public void SpineMoveX(int xMove)
	{	
		Vector3 temp = transform.localPosition;

		temp.x += xMove;

		gameObject.transform.localPosition = temp;
	}
}
}
