/*
 * Holds the pending country choice. It starts from the locale manager's current locale and follows
 * every tapped country. The chosen locale is applied only when the save command arrives.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;

namespace Fenremex.App.Settings
{
	public class SettingsScreenManager
	{
		private ILocaleManager _localeManager;
		private FenremexLocale _selectedLocale;

		[Inject]
		public SettingsScreenManager(ILocaleManager localeManager, CountryModelList dataSet)
		{
			_localeManager = localeManager;
			_selectedLocale = localeManager.Locale;

			// Null when the current locale has no entry in the list.
			SelectedCountry = dataSet.SelectByLocale(_selectedLocale);
		}

		public bool IsFirstTime
		{
			get { return _localeManager.IsFirstTime; }
		}

		public CountryModel SelectedCountry { get; private set; }

		[Subscribe("cmd://settings/country/tapped")]
		public void WhenSelected(CountryModel model)
		{
			_selectedLocale = model.Locale;
			SelectedCountry = model;
		}

		[Subscribe("cmd://settings/save")]
		public void LocaleConfirmed(){
			_localeManager.ChangeLocale (_selectedLocale);
		}
	}
}
