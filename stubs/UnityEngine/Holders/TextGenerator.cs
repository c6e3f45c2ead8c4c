// Stand-in for UnityEngine's TextGenerator: reports the font size a Text would use; no glyphs are made.
using System;

namespace UnityEngine {
	public sealed class TextGenerator {
		private readonly Func<int> bestFitSize;

		public TextGenerator() : this(() => 0) {
		}

		internal TextGenerator(Func<int> bestFitSize) {
			this.bestFitSize = bestFitSize;
		}

		public int fontSizeUsedForBestFit {
			get { return bestFitSize(); }
		}
	}
}
