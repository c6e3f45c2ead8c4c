using System.Collections.Generic;

namespace Fenremex.Core {

	public static class Shuffle {

		/// <summary>
		/// Shuffles the list in place (Fisher-Yates), every order equally likely.
		/// </summary>
		public static void KnuthShuffle<T>(IList<T> list) {
			for (int i = list.Count - 1; i > 0; i--) {
				int j = UnityEngine.Random.Range(0, i + 1);
				T item = list[i];
				list[i] = list[j];
				list[j] = item;
			}
		}
	}
}
