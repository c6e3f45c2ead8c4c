// Stand-in for UnityEngine's TextAreaAttribute: an inspector text box's size.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public sealed class TextAreaAttribute : PropertyAttribute {
		public readonly int minLines;
		public readonly int maxLines;

		public TextAreaAttribute(int minLines, int maxLines) {
			this.minLines = minLines;
			this.maxLines = maxLines;
		}
	}
}
