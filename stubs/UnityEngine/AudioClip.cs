// Stand-in for UnityEngine's AudioClip: a sound with a length; nothing is played.
namespace UnityEngine {
	public sealed class AudioClip : Object {
		private readonly float seconds;

		internal AudioClip(string name, float length) {
			this.name = name;
			seconds = length;
		}

		public float length {
			get { return seconds; }
		}
	}
}
