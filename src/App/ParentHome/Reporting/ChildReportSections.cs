/*
 * Switches between the subjects panel and the empty-state panel each time a child report model is
 * published.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.Core.Unity;
using UnityEngine.UI;
using Fenremex.App.ParentHome.Reporting.Models;

namespace Fenremex.App.ParentHome.Reporting
{
	public class ChildReportSections : MonoBehaviourV2 
	{
		public GameObject SubjectsGo;
		public GameObject NoSubjectsGo;

		[Subscribe("model://parent-home/child-report/model-ready")]
		public void ApplyModel(ChildReportModel model)
		{
			NoSubjectsGo.SetActive (false);


			// A count of zero shows the no-subjects panel, and any count above zero shows the
			// subjects panel instead.
			bool haveToShowNoSubjects = model.modelsSubjects.Count == 0;

			NoSubjectsGo.SetActive (haveToShowNoSubjects);
			SubjectsGo.SetActive (!haveToShowNoSubjects);
		}

	}
}
