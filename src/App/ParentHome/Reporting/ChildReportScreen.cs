/*
 * Writes the child's name into the report header each time a ready child report model is published
 * on the bus.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

using Fenremex.App.ParentHome.Reporting.Models;
using Fenremex.App.ParentHome.Reporting.Managers;



namespace Fenremex.App.ParentHome.Reporting
{
	public class ChildReportScreen : MonoBehaviourV2 
	{
		[InjectComponent("txtChildName")] private Text txtChildName;

		[Inject] private ChildReportManager manager;
		[Inject] private  ScreenHUD screenHud;


		[Subscribe("model://parent-home/child-report/model-ready")]
		public void ApplyModel(ChildReportModel model)
		{
			// ChildName is the display name the manager passed in when building the model, not a
			// value read from the response.
			txtChildName.text = model.ChildName;
		}

	}
}
