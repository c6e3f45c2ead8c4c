namespace Fenremex.Core.i18n {

	public interface ILocaleManager {

		FenremexLocale Locale { get; }

		/// <summary>
		/// True until a locale has been chosen once on this device.
		/// </summary>
		bool IsFirstTime { get; }

		/// <summary>
		/// Publishes "cmd://settings/locale/changed" with whether the locale changed, and
		/// "model://current/locale" when it did.
		/// </summary>
		void ChangeLocale(FenremexLocale locale);
	}
}
