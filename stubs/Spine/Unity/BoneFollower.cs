// Stand-in for Spine.Unity's BoneFollower: there are no bones, so it only keeps the skeleton's transform and leaves its own alone.
using UnityEngine;

namespace Spine.Unity {
	public class BoneFollower : MonoBehaviour {
		public SkeletonRenderer skeletonRenderer;
		public bool followBoneRotation = true;

		protected Transform skeletonTransform;

		public virtual void LateUpdate () {
			if (skeletonRenderer != null)
				skeletonTransform = skeletonRenderer.transform;
		}
	}
}
