/*
 * One subject entry from the report response with its grade, icon address and weekly counts.
 */
using UnityEngine;

namespace Fenremex.App.ParentHome.Reporting.Models.LiteModels
{
	[System.Serializable]
	public class ChildReportSubjectLiteModel
	{
		public string education_class_name;
		/// <summary>
		/// ChildReportManager downloads this URL and stores the resulting sprite on the same entry.
		/// </summary>
		public string icon_url;
		public int items_practiced_value;
		public int minutes_played_value;
		public int percentage_correct_value;
		public string subject_name;
		public string type;


		//-------Logic Data Area
		public Sprite icon_url_sprite;

	}
}
