// Stand-in for UnityEngine's LayerMask: the built-in layers by name, and the project's own layers (its settings, not here) as the start program names them.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct LayerMask {
		private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		private static readonly Dictionary<string, int> projectLayers = new Dictionary<string, int>();

		/// <summary>
		/// Names one of the project's layers (8 to 31), as its tag manager settings would.
		/// </summary>
		public static void NameLayer(int layer, string layerName) {
			projectLayers[layerName] = layer;
		}

		public static int NameToLayer(string layerName) {
			int layer;
			if (layerName != null && projectLayers.TryGetValue(layerName, out layer)) return layer;
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName);
		}
	}
}
