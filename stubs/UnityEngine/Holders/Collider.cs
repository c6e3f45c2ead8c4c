// Stand-in for UnityEngine's Collider: a shape for a physics that is not simulated here.
namespace UnityEngine {
	public class Collider : Component {
		public bool enabled { get; set; } = true;
	}
}
