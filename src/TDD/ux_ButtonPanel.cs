/*
 * Component tester for ButtonPanel, using the coloring-picture test-case path and passing the test
 * model straight to the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.Network;
using Fenremex.Core.IOC;
using Fenremex.App.Layout;
using Fenremex.App.Mission;
using Fenremex.App.Network;
using Fenremex.App.UI;
using Fenremex.Core.Layout.Tester;
using SimpleJson;
using Fenremex.App;
using Fenremex.App.QuestionType_ColoringPicture;

namespace Fenremex.TDD {
	public class ux_ButtonPanel : ComponentTester<ColoringPictureModel> {

		[InjectComponent("ButtonPanel")]
		ButtonPanel buttonPanel;

		protected override string TestCaseURL {
			get { return "/mission/question-type/coloring-picture"; }
		}

		private void ApplyModel(ColoringPictureModel model) {
			buttonPanel.ApplyModel (model);
		}

	}
}
