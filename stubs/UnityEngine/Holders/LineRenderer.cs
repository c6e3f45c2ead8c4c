// Stand-in for UnityEngine's LineRenderer: keeps its points.
namespace UnityEngine {
	public class LineRenderer : Renderer {
		private Vector3[] positions = new Vector3[2];

		public void SetVertexCount(int count) {
			System.Array.Resize(ref positions, count);
		}

		public void SetPosition(int index, Vector3 position) {
			positions[index] = position;
		}
	}
}
