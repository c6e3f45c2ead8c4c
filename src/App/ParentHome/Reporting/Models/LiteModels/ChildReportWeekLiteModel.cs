/*
 * Week title and date range text shown by the week selector.
 */
using UnityEngine;

namespace Fenremex.App.ParentHome.Reporting.Models.LiteModels
{
	[System.Serializable]
	public class ChildReportWeekLiteModel
	{
		public string date_range;
		public string week_title;
	}
}
