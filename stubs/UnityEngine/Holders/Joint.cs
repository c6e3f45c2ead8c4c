// Stand-in for UnityEngine's Joint: connection values kept; nothing is simulated.
namespace UnityEngine {
	public class Joint : Component {
		public Rigidbody connectedBody { get; set; }
		public Vector3 anchor { get; set; }
		public Vector3 connectedAnchor { get; set; }
		public bool autoConfigureConnectedAnchor { get; set; } = true;
	}
}
