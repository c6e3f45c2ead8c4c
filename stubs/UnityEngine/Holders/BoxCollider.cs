// Stand-in for UnityEngine's BoxCollider: keeps its size.
namespace UnityEngine {
	public class BoxCollider : Collider {
		public Vector3 size { get; set; } = Vector3.one;
	}
}
