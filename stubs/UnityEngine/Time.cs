// Stand-in for UnityEngine's Time: a simulated clock that FrameLoop.Step moves on by FrameLoop.FrameTime each frame.
using System.Diagnostics;

namespace UnityEngine {
	public static class Time {
		private static readonly Stopwatch sinceStartup = Stopwatch.StartNew();
		private static float scale = 1f;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static float timeScale {
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		public static float realtimeSinceStartup {
			get { return (float)sinceStartup.Elapsed.TotalSeconds; }
		}

		internal static void Advance(float frameSeconds) {
			frameCount++;
			unscaledDeltaTime = frameSeconds;
			unscaledTime += frameSeconds;
			// There is no upper limit here, while Unity caps deltaTime at maximumDeltaTime, which
			// is a third of a second by default.
			deltaTime = frameSeconds * scale;
			time += deltaTime;
		}

		internal static void Reset() {
			time = 0f;
			deltaTime = 0f;
			unscaledTime = 0f;
			unscaledDeltaTime = 0f;
			frameCount = 0;
			scale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
