/*
 * Lists one weekly-report entry per child when the parent home model is ready. It also sets the
 * localized heading each time the object is enabled.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using SimpleJson;
using UnityEngine.UI;
using Fenremex.Core.i18n;

using Fenremex.App.ParentHome.Models;
using Fenremex.App.SplashBattle;

namespace Fenremex.App.ParentHome.Reporting
{
	public class ParentHomeWeeklyReport : MonoBehaviourV2 
	{

		[Inject]
		private Babel babel;
		[InjectComponent("childrenWeeklyReportListBuilder")]
		private ListBuilder childrenListBuilder;
		[InjectComponent("weeklyReportWord")]
		private Text weeklyReportWord;

		protected override void OnEnable()
		{
			base.OnEnable ();
			weeklyReportWord.text = babel.GetText ("Weekly report");
		}

		[Subscribe("model://parent-home/ready")]
		public void ApplyModel(ParentHomeModel model)
		{


			// Ensure first sizes the list to the number of children, so Resolve returns an item
			// for each index, and child i fills item i.
			childrenListBuilder.Ensure(model.children.Length);
			for (int i = 0; i < model.children.Length; i++) {
				var itemChildReport = childrenListBuilder.Resolve<ParentHomeChildItem>(i);
				itemChildReport.ApplyModel (model.children [i]);

			}


		}
	}

}
