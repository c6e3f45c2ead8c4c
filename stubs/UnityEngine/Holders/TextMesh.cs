// Stand-in for UnityEngine's TextMesh: keeps its text.
namespace UnityEngine {
	public class TextMesh : Component {
		public string text { get; set; }
	}
}
