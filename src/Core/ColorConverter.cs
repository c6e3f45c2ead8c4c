using System.Globalization;
using UnityEngine;

namespace Fenremex.Core {

	public static class ColorConverter {

		/// <summary>
		/// Reads "RRGGBB" or "RRGGBBAA", with or without a "#" or "0x" prefix, e.g. "#ff8800" or
		/// "0x915e1fff". Without alpha the colour is opaque. Other input throws FormatException.
		/// </summary>
		public static Color HexToColor(string hex) {
			if (hex.StartsWith("#")) {
				hex = hex.Substring(1);
			} else if (hex.StartsWith("0x") || hex.StartsWith("0X")) {
				hex = hex.Substring(2);
			}

			if (hex.Length != 6 && hex.Length != 8) {
				throw new System.FormatException("Not a hex colour: " + hex);
			}

			float r = Channel(hex, 0);
			float g = Channel(hex, 2);
			float b = Channel(hex, 4);
			float a = hex.Length == 8 ? Channel(hex, 6) : 1f;
			return new Color(r, g, b, a);
		}

		static float Channel(string hex, int start) {
			return int.Parse(hex.Substring(start, 2), NumberStyles.HexNumber) / 255f;
		}
	}
}
