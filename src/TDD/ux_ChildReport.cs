/*
 * Component tester whose test case URL is /reports/child-report. ApplyModel builds a new
 * ChildReportManager from the tester's bus and the ContentNavigation image downloader, then passes
 * the JSON to its PrepareModel.
 */
using Fenremex.App.ParentHome.Reporting;
using Fenremex.App.ParentHome.Reporting.Managers;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.TDD
{
	public class ux_ChildReport : ComponentTester<JsonObject> {

		[InjectComponent("prefabChildReport")]
		ChildReportScreen controller = null;

		[Inject("ContentNavigation")]
		private IImageDownloader imageDownloader = null;
	
		protected override string TestCaseURL {
			get{ return "/reports/child-report"; }
		}
		
		void ApplyModel (JsonObject json)
		{
			var manager = new ChildReportManager(bus, imageDownloader);
			manager.PrepareModel (json);	
		}
			
	}
}
