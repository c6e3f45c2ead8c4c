/*
 * Extends the Spine bone follower by adding a fixed Euler rotation, angleOverride, after the base
 * LateUpdate has placed the object.
 */
using UnityEngine;
using Spine;


namespace Fenremex.Overrides
{
	public class FenremexBoneFollower : Spine.Unity.BoneFollower
    {
        public override void LateUpdate ()
        {
            base.LateUpdate();
 
            Transform thisTransform = this.transform;
            // Applies the offset in local space for direct skeleton children and in world space
            // otherwise, and only when bone rotation is followed. Multiplying on the right turns
            // the object about its own axes.
            if (thisTransform.parent == skeletonTransform) {
                if (followBoneRotation) {
                    thisTransform.localRotation *= Quaternion.Euler(angleOverride);
                }
            } else {
                if (followBoneRotation) {
                    thisTransform.rotation *= Quaternion.Euler(angleOverride);
                }
            }
        }

		public Vector3 angleOverride = Vector3.zero;
	}
}
