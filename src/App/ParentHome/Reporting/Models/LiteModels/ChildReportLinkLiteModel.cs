/*
 * One link from the report response: an HTTP method and an href.
 */
using UnityEngine;

namespace Fenremex.App.ParentHome.Reporting.Models.LiteModels
{
	[System.Serializable]
	public class ChildReportLinkLiteModel 
	{
		public string http_method = string.Empty;
		public string href  = string.Empty;

		public ChildReportLinkLiteModel()
		{

		}

		/// <summary>
		/// False for a null or empty href; views use it to hide the arrows and to choose whether to
		/// show the goal button.
		/// </summary>
		public bool IsValidHref
		{
			get
			{
				return !string.IsNullOrEmpty(href);
			}
		}

	}
}
