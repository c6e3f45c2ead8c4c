// Stand-in for UnityEngine's Input: a device with nothing pressed or touched; tests can press or release a key for one frame with SimulateKeyDown and SimulateKeyUp.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Input {
		private static readonly HashSet<KeyCode> pendingKeyUps = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keyUps = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> pendingKeyDowns = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> keyDowns = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 mousePosition {
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static int touchCount {
			get { return 0; }
		}

		/// <summary>Makes GetKeyUp(key) true during the next FrameLoop.Step.</summary>
		public static void SimulateKeyUp(KeyCode key) {
			pendingKeyUps.Add(key);
		}

		/// <summary>Makes GetKeyDown(key) true during the next FrameLoop.Step.</summary>
		public static void SimulateKeyDown(KeyCode key) {
			pendingKeyDowns.Add(key);
		}

		public static bool GetKey(KeyCode key) {
			return false;
		}

		public static bool GetKeyDown(KeyCode key) {
			return keyDowns.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return keyUps.Contains(key);
		}

		public static bool GetMouseButton(int button) {
			return false;
		}

		public static bool GetMouseButtonDown(int button) {
			return false;
		}

		public static bool GetMouseButtonUp(int button) {
			return false;
		}

		public static Touch GetTouch(int index) {
			throw new ArgumentException("Index out of bounds.");
		}

		internal static void BeginFrame() {
			keyUps.Clear();
			keyUps.UnionWith(pendingKeyUps);
			pendingKeyUps.Clear();
			keyDowns.Clear();
			keyDowns.UnionWith(pendingKeyDowns);
			pendingKeyDowns.Clear();
		}

		internal static void EndFrame() {
			keyUps.Clear();
			keyDowns.Clear();
		}

		internal static void Reset() {
			pendingKeyUps.Clear();
			keyUps.Clear();
			pendingKeyDowns.Clear();
			keyDowns.Clear();
		}
	}
}
