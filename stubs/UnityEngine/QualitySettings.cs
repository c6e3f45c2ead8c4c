// Stand-in for UnityEngine's QualitySettings: a holder.
namespace UnityEngine {
	public static class QualitySettings {
		public static int vSyncCount { get; set; }
	}
}
