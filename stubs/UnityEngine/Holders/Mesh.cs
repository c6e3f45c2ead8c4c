// Stand-in for UnityEngine's Mesh: vertex data held as copies, as Unity hands them out.
namespace UnityEngine {
	public sealed class Mesh : Object {
		private Vector3[] vertexData = new Vector3[0];
		private Vector3[] normalData;
		private Vector2[] uvData = new Vector2[0];
		private Vector2[] uv2Data = new Vector2[0];
		private int[] triangleData = new int[0];

		public Vector3[] vertices {
			get { return (Vector3[])vertexData.Clone(); }
			set { vertexData = (Vector3[])value.Clone(); }
		}

		public Vector3[] normals {
			// With no normals set this gives one zero vector per vertex, whereas Unity gives an
			// empty array.
			get { return normalData != null ? (Vector3[])normalData.Clone() : new Vector3[vertexData.Length]; }
			set { normalData = (Vector3[])value.Clone(); }
		}

		public Vector2[] uv {
			get { return (Vector2[])uvData.Clone(); }
			set { uvData = (Vector2[])value.Clone(); }
		}

		public Vector2[] uv2 {
			get { return (Vector2[])uv2Data.Clone(); }
			set { uv2Data = (Vector2[])value.Clone(); }
		}

		public int[] triangles {
			get { return (int[])triangleData.Clone(); }
			set { triangleData = (int[])value.Clone(); }
		}

		public void Clear() {
			vertexData = new Vector3[0];
			normalData = null;
			uvData = new Vector2[0];
			uv2Data = new Vector2[0];
			triangleData = new int[0];
		}
	}
}
