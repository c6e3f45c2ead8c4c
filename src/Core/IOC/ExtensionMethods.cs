/*
 * Wraps a given answer, made implicitly from any string, and compares it with an accepted answer
 * under the caller's StringComparison; null matches only null.
 */
using System;

namespace Fenremex.Core.IOC {

	public static class ExtensionMethods {

		/// <summary>
		/// A given answer, compared with accepted answers.
		/// </summary>
		public class AnswerString {
			private readonly string value;

			private AnswerString(string value) {
				this.value = value;
			}

			public static implicit operator AnswerString(string value) {
				return new AnswerString(value);
			}

			public bool Equals(string other, StringComparison comparison) {
				return string.Equals(value, other, comparison);
			}
		}
	}
}
