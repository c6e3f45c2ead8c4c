// Stand-in for UnityEngine's ContactPoint: where two colliders touched.
namespace UnityEngine {
	public struct ContactPoint {
		public ContactPoint(Vector3 point) {
			this.point = point;
		}

		public Vector3 point { get; private set; }
	}
}
