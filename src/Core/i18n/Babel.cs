using Fenremex.Core.IOC;

namespace Fenremex.Core.i18n {

	/// <summary>
	/// Looks texts up in the current locale's translations. A key without a translation is given
	/// back as is, so the English key doubles as the fallback text.
	/// </summary>
	public class Babel {

		ITranslationProvider translationProvider;
		ILocaleManager localeManager;

		[Inject]
		public Babel(ITranslationProvider translationProvider, ILocaleManager localeManager) {
			this.translationProvider = translationProvider;
			this.localeManager = localeManager;
		}

		public string GetText(string key) {
			LanguageAsset translations = translationProvider.GetTranslations(localeManager.Locale);
			string text;
			if (translations != null && translations.TryGetText(key, out text)) {
				return text;
			}
			return key;
		}

		/// <summary>
		/// Translates first, then formats, so the translation must keep the {0} slots of the key.
		/// </summary>
		public string GetText(string key, params object[] args) {
			return string.Format(GetText(key), args);
		}
	}
}
