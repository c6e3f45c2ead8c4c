// Stand-in for UnityEngine's Caching: the download cache is always ready.
namespace UnityEngine {
	public sealed class Caching {
		public static bool ready {
			get { return true; }
		}
	}
}
