// Stand-in for UnityEngine's Renderer: material and sorting kept as values; nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		private Material current;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";

		public Material material {
			get {
				if (current == null) {
					current = new Material((Shader)null);
				}
				return current;
			}
			set { current = value; }
		}
	}
}
