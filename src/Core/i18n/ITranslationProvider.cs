namespace Fenremex.Core.i18n {

	public interface ITranslationProvider {

		/// <summary>
		/// May return null when no translations are assigned for the locale.
		/// </summary>
		LanguageAsset GetTranslations(FenremexLocale locale);
	}
}
