// Stand-in for UnityEngine's AnimatorStateInfo: the state of an animator layer; no animation runs, so it stays at the start of a one-second state.
namespace UnityEngine {
	public struct AnimatorStateInfo {
		private float time;
		private float duration;

		internal AnimatorStateInfo(float normalizedTime, float length) {
			time = normalizedTime;
			duration = length;
		}

		public float normalizedTime {
			get { return time; }
		}

		public float length {
			get { return duration; }
		}
	}
}
