// Stand-in for UnityEngine's RaycastHit: what a ray touched.
namespace UnityEngine {
	public struct RaycastHit {
		public Collider collider { get; internal set; }
	}
}
