/*
 * Shows the reported week's title and date range and the arrows for moving to the previous or next
 * week. Each arrow's button model carries the href request command with that week's link, which
 * ChildReportManager subscribes to. An arrow is hidden when its link has no href.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using UnityEngine.UI;
using Fenremex.App.UI;


using Fenremex.App.ParentHome.Reporting.Models;
using Fenremex.App.ParentHome.Reporting.Managers;


namespace Fenremex.App.ParentHome.Reporting
{
	public class ChildReportWeekSelector : MonoBehaviourV2 
	{
		[InjectComponent("weekNr")] private Text weekNr;
		[InjectComponent("weekDateRange")] private Text weekDateRange;
		[InjectComponent("weekPrevArrow")] private ImageButton weekPrevArrow;
		[InjectComponent("weekNextArrow")] private ImageButton weekNextArrow;
		private ChildReportModel model;
		[Inject]
		private ChildReportManager manager;


		protected override void AfterAwake ()
		{
			
		}

		[Subscribe("model://parent-home/child-report/model-ready")]
		public void ApplyModel(ChildReportModel model)
		{
			this.model = model;

			weekNr.text = model.weekModel.week_title;
			// The date range text is wrapped in parentheses, so a range X is shown as (X).
			weekDateRange.text = string.Format("({0})", model.weekModel.date_range);

			weekPrevArrow.ApplyModel (model.linksModels.ButtonModelWeekPrevArrow);
			weekNextArrow.ApplyModel (model.linksModels.ButtonModelWeekNextArrow);

			// Arrows get their models before being hidden, so a hidden arrow still holds the
			// empty-href command model.
			weekPrevArrow.gameObject.SetActive (model.linksModels.previous_week_details.IsValidHref);
			weekNextArrow.gameObject.SetActive (model.linksModels.next_week_details.IsValidHref);
		}
	}
}
