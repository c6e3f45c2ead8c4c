// Stand-in for UnityEngine's Font: a named holder; no text is drawn.
namespace UnityEngine {
	public sealed class Font : Object {
		public Font() {
		}

		public Font(string name) {
			this.name = name;
		}
	}
}
