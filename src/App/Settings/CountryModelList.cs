/*
 * Asset that holds the supported countries and their localized settings-screen texts. When the
 * asset is enabled, each entry's Locale is built from its country code. Lookups match entries
 * against a locale's Name. SortAsFirst marks the matching entry as selected and moves it to the
 * front.
 */
using UnityEngine;
using System.Linq;
using Fenremex.Core.i18n;

namespace Fenremex.App.Settings
{
	public class CountryModelList : ScriptableObject
	{
		/// <summary>
		/// The supported countries as the asset holds them; flags are art and are left to the asset.
		/// </summary>
		public CountryModel[] countries = {
			new CountryModel { country_code = "nl-NL", name = "Nederland", header_title_firsttime = "Waar woon je?", header_title = "Land", cta_text_firsttime = "Start", cta_text = "Opslaan" },
			new CountryModel { country_code = "en-US", name = "United States", header_title_firsttime = "Where do you live?", header_title = "Country", cta_text_firsttime = "Start", cta_text = "Save" },
			new CountryModel { country_code = "en-GB", name = "United Kingdom", header_title_firsttime = "Where do you live?", header_title = "Country", cta_text_firsttime = "Start", cta_text = "Save" },
			new CountryModel { country_code = "pl-PL", name = "Polska", header_title_firsttime = "Gdzie mieszkasz?", header_title = "Kraj", cta_text_firsttime = "Start", cta_text = "Zapisz" },
			new CountryModel { country_code = "zh-Hans-CN", name = "\u4e2d\u56fd", header_title_firsttime = "\u4f60\u4f4f\u5728\u54ea\u91cc\uff1f", header_title = "\u56fd\u5bb6", cta_text_firsttime = "\u5f00\u59cb", cta_text = "\u4fdd\u5b58", use_Yuanti = true },
			new CountryModel { country_code = "fr-FR", name = "France", header_title_firsttime = "O\u00f9 habites-tu ?", header_title = "Pays", cta_text_firsttime = "C'est parti", cta_text = "Enregistrer" },
			new CountryModel { country_code = "de-DE", name = "Deutschland", header_title_firsttime = "Wo wohnst du?", header_title = "Land", cta_text_firsttime = "Los geht's", cta_text = "Speichern" },
			new CountryModel { country_code = "es-ES", name = "Espa\u00f1a", header_title_firsttime = "\u00bfD\u00f3nde vives?", header_title = "Pa\u00eds", cta_text_firsttime = "Empezar", cta_text = "Guardar" },
			new CountryModel { country_code = "it-IT", name = "Italia", header_title_firsttime = "Dove abiti?", header_title = "Paese", cta_text_firsttime = "Inizia", cta_text = "Salva" },
		};

		private void OnEnable()
		{
			// With no array there is nothing to set up.
			if (countries == null)
			{
				return;
			}

			for (int index = 0; index < countries.Length; ++index)
			{
				CountryModel model = countries[index];
				// Locale is a property, so Unity does not serialize it, and it is rebuilt here
				// each time the asset is enabled.
				model.Locale = FenremexLocale.FromName(model.country_code);
			}
		}

		/// <summary>
		/// Gets the matching model by the locale name
		/// </summary>
		public CountryModel SelectByLocale(FenremexLocale locale)
		{
			// Returns null when no entry's code equals the locale name.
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
			// Writes selected into the shared models as it goes, then sorts in descending order of
			// a key. The selected entry's key is (Id+1)*100 and every other entry's key is its Id.
			// With Ids 0 to 8 and Id 3 selected, the key 400 puts that entry first and the rest
			// follow from Id 8 down to 0.
			return countries
				.Select(m => {
					m.selected = locale.Name == m.country_code;
					return m;
				}).OrderByDescending(m => m.selected ? (m.Locale.Id+1)*100 : m.Locale.Id)
				.ToArray();
		}
	}


}
