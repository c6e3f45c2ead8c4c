// Stand-in for UnityEngine's AsyncOperation: a coroutine that yields it resumes once it is done.
namespace UnityEngine {
	public class AsyncOperation : YieldInstruction {
		private bool done;

		internal AsyncOperation(bool done) {
			this.done = done;
		}

		public bool isDone {
			get { return done; }
		}

		internal void Complete() {
			done = true;
		}
	}
}
