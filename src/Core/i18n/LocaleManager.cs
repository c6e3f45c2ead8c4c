using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.Core.i18n {

	/// <summary>
	/// Holds the current locale and keeps the chosen one in PlayerPrefs across launches. Until a
	/// locale is chosen once, it runs in en_US and counts as first time.
	/// </summary>
	public class LocaleManager : ILocaleManager {

		public const string kLocaleKey = "locale";

		Bus bus;
		FenremexLocale locale;
		bool firstTime;

		/// <summary>
		/// Announces the starting locale right away, so subscribers such as UserManager have one
		/// before any user screen.
		/// </summary>
		[Inject]
		public LocaleManager(Bus bus) {
			this.bus = bus;

			locale = FenremexLocale.FromName(PlayerPrefs.GetString(kLocaleKey, string.Empty));
			firstTime = locale == null;
			if (firstTime) {
				locale = FenremexLocale.en_US;
			}

			bus.Publish("model://current/locale", locale);
		}

		public FenremexLocale Locale {
			get { return locale; }
		}

		public bool IsFirstTime {
			get { return firstTime; }
		}

		/// <summary>
		/// Counts as changed when the locale differs or on the first call, so the first choice
		/// always publishes even with the same locale.
		/// </summary>
		public void ChangeLocale(FenremexLocale locale) {
			bool changed = this.locale != locale || firstTime;

			this.locale = locale;
			firstTime = false;
			PlayerPrefs.SetString(kLocaleKey, locale.Name);

			bus.Publish("cmd://settings/locale/changed", changed);
			if (changed) {
				bus.Publish("model://current/locale", locale);
			}
		}
	}
}
