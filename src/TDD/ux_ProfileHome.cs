/*
 * Component tester for the unitab parent home case URL, holding a ChildReportScreen field and an
 * image downloader. Its ApplyModel ignores the JSON it receives.
 */
using Fenremex.App.ParentHome.Reporting;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.TDD
{
	public class ux_ProfileHome : ComponentTester<JsonObject> {

		public ChildReportScreen controller = null;

		[Inject("ContentNavigation")]
		private IImageDownloader imageDownloader = null;
	
		protected override string TestCaseURL {
			get{ return "/reports/unitab-parent-home"; }
		}
		
		void ApplyModel (JsonObject json)
		{
		}
			
	}
}
