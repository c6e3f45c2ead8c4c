// Stand-in for UnityEngine's Coroutine: a running IEnumerator of a MonoBehaviour, with what it waits on; FrameLoop resumes it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Coroutine : YieldInstruction {
		internal enum Wait { Frame, Seconds, EndOfFrame, FixedUpdate, Coroutine, Operation }

		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal Wait wait;
		private int readyFrame;
		private float readyTime;
		private Coroutine awaited;
		private AsyncOperation operation;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			this.routine = routine;
			stack.Push(routine);
		}

		internal bool IsReady(Wait phase) {
			if (done) return false;
			if (phase == Wait.EndOfFrame) return wait == Wait.EndOfFrame && Time.frameCount >= readyFrame;
			// Each Step here has exactly one FixedUpdate phase, so this resumes in the next
			// frame's; Unity may run zero or several fixed steps in one frame.
			if (phase == Wait.FixedUpdate) return wait == Wait.FixedUpdate && Time.frameCount >= readyFrame;
			if (Time.frameCount < readyFrame) return false;
			switch (wait) {
			case Wait.Frame: return true;
			case Wait.Seconds: return Time.time >= readyTime;
			case Wait.Coroutine: return awaited.done;
			case Wait.Operation: return operation.isDone;
			default: return false;
			}
		}

		internal void Advance() {
			while (!done) {
				IEnumerator top = stack.Peek();
				bool more;
				try {
					more = top.MoveNext();
				} catch (Exception e) {
					FrameLoop.Report(e);
					Stop();
					return;
				}
				if (done) return;
				if (!more) {
					stack.Pop();
					if (stack.Count == 0) {
						Stop();
						return;
					}
					continue;
				}
				object yielded = top.Current;
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null) {
					stack.Push(nested);
					continue;
				}
				WaitFor(yielded);
				return;
			}
		}

		private void WaitFor(object yielded) {
			readyFrame = Time.frameCount + 1;
			if (yielded is WaitForSeconds) {
				wait = Wait.Seconds;
				readyTime = Time.time + ((WaitForSeconds)yielded).seconds;
			} else if (yielded is WaitForEndOfFrame) {
				wait = Wait.EndOfFrame;
				bool beforeEndOfFrame = FrameLoop.inStep && FrameLoop.phase != Wait.EndOfFrame;
				readyFrame = beforeEndOfFrame ? Time.frameCount : Time.frameCount + 1;
			} else if (yielded is WaitForFixedUpdate) {
				wait = Wait.FixedUpdate;
			} else if (yielded is Coroutine) {
				wait = Wait.Coroutine;
				awaited = (Coroutine)yielded;
			} else if (yielded is AsyncOperation) {
				wait = Wait.Operation;
				operation = (AsyncOperation)yielded;
			} else {
				wait = Wait.Frame;
			}
		}

		internal void Stop() {
			if (done) return;
			done = true;
			owner.coroutines.Remove(this);
			FrameLoop.coroutines.Remove(this);
		}
	}
}
