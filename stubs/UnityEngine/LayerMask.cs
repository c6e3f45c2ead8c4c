// Stand-in for UnityEngine's LayerMask: the built-in layers by name.
using System;

namespace UnityEngine {
	public struct LayerMask {
		private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName) {
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName);
		}
	}
}
