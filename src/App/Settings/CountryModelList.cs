using UnityEngine;
using System.Linq;
using Fenremex.Core.i18n;

namespace Fenremex.App.Settings
{
	public class CountryModelList : ScriptableObject
	{
		public CountryModel[] countries;

		/// <summary>
		/// Locales are computed when the asset loads because they are not serialized.
		/// </summary>
		private void OnEnable()
		{
			if (countries == null)
			{
				return;
			}

			for (int index = 0; index < countries.Length; ++index)
			{
				CountryModel model = countries[index];
				model.Locale = FenremexLocale.FromName(model.country_code);
			}
		}

		/// <summary>
		/// Gets the matching model by the locale name
		/// </summary>
		public CountryModel SelectByLocale(FenremexLocale locale)
		{
			// Returns null when no country code matches the locale name.
			return countries
				.Where(m => m.country_code == locale.Name)
				.FirstOrDefault();
		}

		/// <summary>
		/// Sorts countries in this order:
		/// 1. First by selection
		/// 2. Then by ID
		/// </summary>
		public CountryModel[] SortAsFirst(FenremexLocale locale)
		{
			// This changes the shared models' selected flags as a side effect.
			return countries
				.Select(m => {
					m.selected = locale.Name == m.country_code;
					return m;
				}).OrderByDescending(m => m.selected ? (m.Locale.Id+1)*100 : m.Locale.Id)
				.ToArray();
		}
	}


}
