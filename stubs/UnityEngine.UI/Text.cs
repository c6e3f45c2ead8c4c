// Stand-in for UnityEngine.UI's Text: text and font settings kept as values; preferred size is a rough estimate from characters and font size, as nothing is laid out.
using System;

namespace UnityEngine.UI {
	public class Text : MaskableGraphic {
		private TextGenerator generator;

		public virtual string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool resizeTextForBestFit { get; set; }
		public int resizeTextMinSize { get; set; } = 10;
		public int resizeTextMaxSize { get; set; } = 40;
		public VerticalWrapMode verticalOverflow { get; set; }
		public HorizontalWrapMode horizontalOverflow { get; set; }

		public TextGenerator cachedTextGenerator {
			get {
				if (generator == null) {
					generator = new TextGenerator(() => resizeTextForBestFit ? resizeTextMaxSize : fontSize);
				}
				return generator;
			}
		}

		public virtual float preferredWidth {
			get {
				int longest = 0;
				foreach (string line in Lines()) {
					longest = Math.Max(longest, line.Length);
				}
				return longest * fontSize * 0.5f;
			}
		}

		public virtual float preferredHeight {
			get { return Lines().Length * fontSize * 1.15f; }
		}

		private string[] Lines() {
			return string.IsNullOrEmpty(text) ? new string[0] : text.Split('\n');
		}
	}
}
