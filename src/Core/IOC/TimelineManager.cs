using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Fenremex.Core.Logging;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Runs the timeline in Update: each frame the actions that are due run in the order they
	/// were placed. The end of the timeline is the latest frame anything was placed at or
	/// delayed to, never earlier than now.
	/// </summary>
	[Singleton]
	public class TimelineManager : MonoBehaviour, ITimelineManager {
		private static readonly SmartLogger logger = SmartLogger.GetLogger<TimelineManager>();

		private class Step {
			public int frame;
			public Action action;
		}

		private readonly List<Step> steps = new List<Step>();
		private int frame;
		private int end;

		private int End {
			get { return System.Math.Max(end, frame); }
		}

		public void Add(Action action, int frames) {
			Place(action, frame + frames);
		}

		public void Add(Action[] actions, int frames, int intervalFrames) {
			for (int i = 0; i < actions.Length; i++) {
				Place(actions[i], frame + frames + i * intervalFrames);
			}
		}

		public void Add(Action action, string offsetFromEnd) {
			Place(action, System.Math.Max(frame, End + int.Parse(offsetFromEnd)));
		}

		public void Append(Action action, int frames) {
			Place(action, End + frames);
		}

		public void Delay(int frames) {
			end = End + frames;
		}

		private void Place(Action action, int at) {
			steps.Add(new Step { frame = at, action = action });
			end = System.Math.Max(end, at);
		}

		void Update() {
			frame++;
			List<Step> due = steps.Where(s => s.frame <= frame).OrderBy(s => s.frame).ToList();
			if (due.Count == 0) return;
			steps.RemoveAll(s => s.frame <= frame);
			foreach (Step step in due) {
				try {
					step.action();
				} catch (Exception e) {
					logger.Error("timeline step failed: {0}", e);
				}
			}
		}
	}
}
