/*
 * Holds the report's previous-week, next-week and goal links and builds button models for the two
 * week arrows.
 */
using UnityEngine;
using Fenremex.App.UI;
using Fenremex.App.ParentHome.Reporting.Managers;

namespace Fenremex.App.ParentHome.Reporting.Models.LiteModels
{
	[System.Serializable]
	public class ChildReportActionsLiteModel 
	{
		public ChildReportLinkLiteModel previous_week_details;
		public ChildReportLinkLiteModel next_week_details;
		public ChildReportLinkLiteModel goal_on_web_link;

		/// <summary>
		/// Each link starts with an empty href, so IsValidHref reads false until a value is set.
		/// </summary>
		public ChildReportActionsLiteModel()
		{
			previous_week_details = new ChildReportLinkLiteModel ();
			next_week_details = new ChildReportLinkLiteModel ();
			goal_on_web_link = new ChildReportLinkLiteModel ();
		}

		/// <summary>
		/// A new model on every read. Its source is the previous week's href, sent with the command
		/// that ChildReportManager handles by requesting that report.
		/// </summary>
		public ButtonModel ButtonModelWeekPrevArrow
		{
			get {
				return new ButtonModel () {
					command = "cmd://parent-home/child-report/request/href",
					source = previous_week_details.href
				};
			}
		}

		public ButtonModel ButtonModelWeekNextArrow
		{

			get {
				return new ButtonModel () {
					command = "cmd://parent-home/child-report/request/href",
					source = next_week_details.href
				};
			}
		}
	}
}
