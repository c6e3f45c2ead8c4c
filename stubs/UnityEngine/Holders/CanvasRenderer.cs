// Stand-in for UnityEngine's CanvasRenderer: keeps the mesh and material it is given.
namespace UnityEngine {
	public sealed class CanvasRenderer : Component {
		private Mesh mesh;
		private Material material;
		private Texture texture;

		public void SetMesh(Mesh mesh) {
			this.mesh = mesh;
		}

		public void SetMaterial(Material material, Texture texture) {
			this.material = material;
			this.texture = texture;
		}
	}
}
