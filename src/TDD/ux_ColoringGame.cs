/*
 * Component tester for ColoringGame. It puts the inspector sprite into the model, then calls the
 * game in the order a real screen needs: model, color, drawing panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.Network;
using Fenremex.Core.IOC;
using Fenremex.App.Layout;
using Fenremex.App.Mission;
using Fenremex.App.Network;
using Fenremex.Core.Layout.Tester;
using SimpleJson;
using Fenremex.App;
using Fenremex.App.QuestionType_ColoringPicture;

namespace Fenremex.TDD {
	public class ux_ColoringGame : ComponentTester<ColoringPictureModel> {
		public Sprite coloringImg;

		[InjectComponent("game")]
		ColoringGame game;

		protected override string TestCaseURL {
			get { return "/mission/question-type/coloring-picture"; }
		}

		private void ApplyModel(ColoringPictureModel model) {
			// Using the inspector sprite means the model needs no downloaded image.
			model.image_url_sprite = coloringImg;

			game.ApplyModel (model, new MissionContext(bus));
			// No swatch click happens here, so the starting color is set directly.
			game.SetColor (Color.red);
			game.InitializeDrawingPanel ();
		}

	}
}
