// Stand-in for Spine.Unity's SkeletonUtility: finds the skeleton component on its own object when it wakes.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonUtility : MonoBehaviour {
		public SkeletonRenderer skeletonAnimation;

		void Awake () {
			if (skeletonAnimation == null)
				skeletonAnimation = GetComponent<SkeletonRenderer>();
		}
	}
}
