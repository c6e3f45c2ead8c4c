using UnityEngine;

namespace Fenremex.App.ParentHome.Reporting.Models.LiteModels
{
	[System.Serializable]
	public class ChildReportLiteModel 
	{
		/// <summary>
		/// Starts as an empty array, so a missing subjects field gives zero subjects rather than
		/// null.
		/// </summary>
		public ChildReportSubjectLiteModel[] subjects = new ChildReportSubjectLiteModel[0];
		public ChildReportActionsLiteModel actions; //Contains data for the arrows, and goals on web
		public ChildReportWeekLiteModel messages; //Contains week text
	}
}
