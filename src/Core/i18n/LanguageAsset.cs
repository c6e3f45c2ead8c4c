using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.i18n {

	/// <summary>
	/// The texts of one language: each entry maps a lookup key (the English text as written in
	/// code) to its translation.
	/// </summary>
	public class LanguageAsset : ScriptableObject {

		[Serializable]
		public class Translation {
			public string key;
			public string text;
		}

		public Translation[] translations;

		Dictionary<string, string> byKey;

		public bool TryGetText(string key, out string text) {
			if (byKey == null) {
				byKey = new Dictionary<string, string>();
				if (translations != null) {
					foreach (Translation translation in translations) {
						byKey[translation.key] = translation.text;
					}
				}
			}
			return byKey.TryGetValue(key, out text);
		}
	}
}
