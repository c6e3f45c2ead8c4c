// Stand-in for Spine.Unity's SkeletonAnimation: a SkeletonRenderer with its AnimationState.
namespace Spine.Unity {
	public class SkeletonAnimation : SkeletonRenderer {
		public AnimationState state = new AnimationState();
	}
}
