// Stand-in for UnityEngine's SoftJointLimit: a joint's distance limit.
namespace UnityEngine {
	public struct SoftJointLimit {
		public float limit { get; set; }
	}
}
