// Stand-in for UnityEngine's WaitForSeconds: a coroutine resumes once that much scaled game time (Time.time) has passed.
namespace UnityEngine {
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
