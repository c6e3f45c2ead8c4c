// Stand-in for UnityEngine's WaitForFixedUpdate: a coroutine resumes after the next FixedUpdate.
namespace UnityEngine {
	public sealed class WaitForFixedUpdate : YieldInstruction {
	}
}
