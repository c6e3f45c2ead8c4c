/*
 * Registers itself with the object graph on awake, offering singletons for the locale manager, the
 * locale configuration bridge and itself as translation provider. Translations come from language
 * assets assigned in the inspector.
 */
using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.Core;

namespace Fenremex.TheApp.Modules {
	[SingletonModule]
	public class i18nModule : MonoBehaviourV2, ITranslationProvider {

		public LanguageAsset nl_NL;
		public LanguageAsset en_US;
		public LanguageAsset pl_PL;
		public LanguageAsset zh_Hans_CN;
		public LanguageAsset fr_FR;
		public LanguageAsset de_DE;
		public LanguageAsset en_GB;
		public LanguageAsset es_ES;
		public LanguageAsset it_IT;


		/// <summary>
		/// Any locale not matched below, en_US included, falls back to the en_US asset. An
		/// unassigned field yields null.
		/// </summary>
		LanguageAsset ITranslationProvider.GetTranslations (FenremexLocale locale) {

			if(locale == FenremexLocale.nl_NL) {
				return nl_NL;
			} else if (locale == FenremexLocale.pl_PL) {
				return pl_PL;
			} else if(locale == FenremexLocale.zh_Hans_CN) {
				return zh_Hans_CN;
			} else if(locale == FenremexLocale.fr_FR) {
				return fr_FR;
			} else if(locale == FenremexLocale.de_DE) {
				return de_DE;
			} else if(locale == FenremexLocale.en_GB) {
				return en_GB;
			} else if(locale == FenremexLocale.es_ES) {
				return es_ES;
			} else if(locale == FenremexLocale.it_IT) {
				return it_IT;
			}

			return en_US;
		}

		[Singleton][Provides]
		public ILocaleManager provideILocaleManager(LocaleManager manager) {
			return manager;
		}

		[Provides]
		[Singleton]
		public ITranslationProvider provideITranslationProvider() {
			return this;
		}

		[Provides]
		[Singleton]
		public ILocaleConfiguration provideLocaleConfiguration(LocaleConfigurationBridge bridge) {
			return bridge;
		}

		protected override void AfterAwake () {
			this.graph.RegisterModule(this);
		}
	}
}
