// Stand-in for Spine.Unity's SkeletonAnimator (a SkeletonRenderer driven by an Animator); nothing is animated.
namespace Spine.Unity {
	public class SkeletonAnimator : SkeletonRenderer {
		public void SetCycleOffset (int layer, float offset) {
		}
	}
}
