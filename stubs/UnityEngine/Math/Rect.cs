// Stand-in for UnityEngine's Rect: position and size, y up.
using System;
using System.Globalization;

namespace UnityEngine {
	/// <summary>
	/// Stores the lower corner and the size; max adds the size to the corner, so a negative width
	/// puts max left of min.
	/// </summary>
	public struct Rect : IEquatable<Rect> {
		private float m_XMin;
		private float m_YMin;
		private float m_Width;
		private float m_Height;

		public Rect(float x, float y, float width, float height) {
			m_XMin = x;
			m_YMin = y;
			m_Width = width;
			m_Height = height;
		}

		public float x { get { return m_XMin; } set { m_XMin = value; } }
		public float y { get { return m_YMin; } set { m_YMin = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }

		public Vector2 min { get { return new Vector2(m_XMin, m_YMin); } }
		public Vector2 max { get { return new Vector2(m_XMin + m_Width, m_YMin + m_Height); } }

		public bool Equals(Rect other) {
			return x.Equals(other.x) && y.Equals(other.y) && width.Equals(other.width) && height.Equals(other.height);
		}

		public override bool Equals(object other) {
			return other is Rect && Equals((Rect)other);
		}

		public override int GetHashCode() {
			return HashCode.Combine(x, y, width, height);
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
		}
	}
}
