using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.i18n;

namespace Fenremex.App.Settings
{
	public class CountryPicker : MonoBehaviourV2
	{
		/// <summary>
		/// Rows alternate between -3 and +3 degrees around the Z axis.
		/// </summary>
		private const float Z_ROTATION_ANGLE = 3f;

		public CountryModelList supportedCountries;
		public Country[] countries { get; private set; }

		[Inject]
		ILocaleManager localeManager;
		[InjectComponent("listBuilder")]
		ListBuilder listBuilder;

		CountryModel[] models;
		protected override void AfterAwake()
		{
			// The row array is filled in the same order as the models, so matching indices refer
			// to the same country.
			models = supportedCountries.SortAsFirst(localeManager.Locale);
			countries = new Country[models.Length];
			for (int i = 0; i < models.Length; i++)
			{
				var item = listBuilder.Resolve<Country>();
				item.ApplyModel(models[i], GetRotation(i));
				countries[i] = item;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// 1. Select automatically the first country (the current device country)
			models = supportedCountries.SortAsFirst(localeManager.Locale);

			// 2. Mark the first country as selected
			WhenSelected(models[0]);
		}

		[Subscribe("model://current/welcome")]
		public void WhenWelcomeModelAvailable(WelcomeModel model)
		{
			// When the welcome model is available, we will update the country model
			// list visibility considering its available locales.
			for (int index = 0; index < models.Length; ++index)
			{
				CountryModel country = models[index];
				bool response = false;
				// Codes missing from the active locales get false and are hidden unless always
				// enabled.
				model.active_locales.TryGetValue(country.country_code, out response);
				country.enabled = response;
				// Rows are re-applied because ApplyModel also handles visibility.
				countries[index].ApplyModel(country, GetRotation(index));
			}
		}

		[Subscribe("cmd://settings/country/tapped")]
		public void WhenSelected(CountryModel model)
		{
			// Shows that the country was selected
			for (int index = 0; index < models.Length; ++index)
			{
				CountryModel country = models[index];
				country.selected = country.country_code == model.country_code;
				countries[index].ApplyModel(country, GetRotation(index));
			}
		}

		/// <summary>
		/// Return a rotation vector based on the index that yields a rotation
		/// </summary>
		/// <returns>The rotation.</returns>
		/// <param name="idx">Index.</param>
		private Vector3 GetRotation(int idx)
		{
			// Even indices tilt one way and odd indices the other.
			return new Vector3(0, 0, (idx % 2 == 0) ? -Z_ROTATION_ANGLE : Z_ROTATION_ANGLE);
		}
	}
}
