namespace Fenremex.Core.i18n {

	/// <summary>
	/// The locales the app knows. Each value is a single shared instance, so locales compare by
	/// reference. Name is the culture code the server and the country list use, e.g. "nl-NL".
	/// </summary>
	public class FenremexLocale {

		public static readonly FenremexLocale en_US = new FenremexLocale(0, "en-US");
		public static readonly FenremexLocale nl_NL = new FenremexLocale(1, "nl-NL");
		public static readonly FenremexLocale pl_PL = new FenremexLocale(2, "pl-PL");
		public static readonly FenremexLocale zh_Hans_CN = new FenremexLocale(3, "zh-Hans-CN");
		public static readonly FenremexLocale fr_FR = new FenremexLocale(4, "fr-FR");
		public static readonly FenremexLocale de_DE = new FenremexLocale(5, "de-DE");
		public static readonly FenremexLocale en_GB = new FenremexLocale(6, "en-GB");
		public static readonly FenremexLocale es_ES = new FenremexLocale(7, "es-ES");
		public static readonly FenremexLocale it_IT = new FenremexLocale(8, "it-IT");

		static readonly FenremexLocale[] all = {
			en_US, nl_NL, pl_PL, zh_Hans_CN, fr_FR, de_DE, en_GB, es_ES, it_IT
		};

		public int Id { get; private set; }

		public string Name { get; private set; }

		FenremexLocale(int id, string name) {
			Id = id;
			Name = name;
		}

		/// <summary>
		/// Returns null for a name that is not one of the known locales.
		/// </summary>
		public static FenremexLocale FromName(string name) {
			foreach (FenremexLocale locale in all) {
				if (locale.Name == name) {
					return locale;
				}
			}
			return null;
		}

		public override string ToString() {
			return Name;
		}
	}
}
