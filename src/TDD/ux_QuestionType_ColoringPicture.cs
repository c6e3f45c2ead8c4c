/*
 * Component tester for the full coloring-picture question screen, fed with raw JSON. It downloads
 * the question image as a batch through the "ImageCache20" downloader and applies the model only
 * when the batch completes.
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

namespace Fenremex.TDD
{
	public class ux_QuestionType_ColoringPicture : ComponentTester<JsonObject>
	{
		[Inject("ImageCache20")]
		IImageDownloader downloader;

		[InjectComponent("ColoringPictureQuestionScreen")]
		ColoringPictureQuestionScreen questionScreen;

		protected override string TestCaseURL {
			get { return "/mission/question-type/coloring-picture"; }
		}

		private void ApplyModel(JsonObject model) {
			string[] images = { 
				"http://images.example/images/questions/820182317a37c076cc771f006b14d916.jpg", 
			};

			// The model is applied in the batch callback, so the screen is set up only after the
			// download batch has finished.
			var batch = new Batch (images, delegate {
				questionScreen.ApplyModel (model, new MissionContext(bus));
			});
			downloader.Download (batch);
		}

	}
}
