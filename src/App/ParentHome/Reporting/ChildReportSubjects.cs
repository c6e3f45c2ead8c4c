/*
 * Builds the subject rows from a report model, one row per subject, and sets the localized section
 * title whenever the object is enabled.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using UnityEngine.UI;
using Fenremex.App.ParentHome.Reporting.Models;
using Fenremex.Core.i18n;
using Fenremex.Core.Unity;

namespace Fenremex.App.ParentHome.Reporting
{
	public class ChildReportSubjects : MonoBehaviourV2  
	{
		[Inject]
		private Babel babel;

		[InjectComponent("subjectsWord")]
		private Text subjectsWord;

		[InjectComponent("childReportSubjects")] private ListBuilder 
		subjectsItemsListBuilder;

		protected override void OnEnable()
		{
			base.OnEnable ();
			subjectsWord.text = babel.GetText ("Subjects");
		}

		[Subscribe("model://parent-home/child-report/model-ready")]
		public void ApplyModel(ChildReportModel model)
		{


			// Ensure sizes the list to the subject count before Resolve fetches the row at each
			// index. Row i therefore receives subject i.
			subjectsItemsListBuilder.Ensure(model.modelsSubjects.Count);
			for (int i = 0; i < model.modelsSubjects.Count; i++) {
				var itemSubject = subjectsItemsListBuilder.Resolve<ChildReportSubjectItem>(i);
				itemSubject.ApplyModel(model.modelsSubjects[i]);
			}
		}
	}
}
