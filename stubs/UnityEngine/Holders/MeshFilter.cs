// Stand-in for UnityEngine's MeshFilter: holds a mesh, making an empty one when asked before any is set.
namespace UnityEngine {
	public sealed class MeshFilter : Component {
		private Mesh current;

		public Mesh mesh {
			get {
				if (current == null) {
					current = new Mesh();
				}
				return current;
			}
			set { current = value; }
		}
	}
}
