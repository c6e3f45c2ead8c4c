/*
 * Test harness for the fill-blanks question, loading its case from TestCaseURL. ApplyModel keeps
 * the JSON and downloads one image through the ImageCache20 cache. When the download finishes,
 * OnCompleted passes the stored model to the manager with a fresh MissionContext. Pressing R
 * repeats that last step.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Arcade;
using Fenremex.App;
using Fenremex.App.Helpers;
using Fenremex.Core.Utils;
using Fenremex.TDD.Mock;
using Fenremex.Core.UX;
using Fenremex.Core.i18n;
using Fenremex.Core;
using Fenremex.App.Arcade.Builder;
using Fenremex.Core.IOC.Builder;
using Fenremex.App.QuestionType_DragnDrop;
using UnityEngine.UI;
using Fenremex.App.User;
using Fenremex.App.QuestionType_FillInBlanks;
using SimpleJson;
using UnityEngine;
using Fenremex.App.Mission;
using Fenremex.Core.Network;

namespace Fenremex.TDD
{
	public class ux_QuestionType_FillInBlanks : ComponentTester<JsonObject>
	{

		protected override string TestCaseURL
		{
			get
			{
				return "/mission/question-type/fill-blanks";
			}
		}

		[InjectComponent("FillInBlanksQuestionManager")]
		private FillInBlanksQuestionManager manager;

		[Inject("ImageCache20")]
		private IImageDownloader cache;

		private JsonObject _model;

		private void ApplyModel(JsonObject model)
		{
			_model = model;
			string url = @"https://images.example/images/questions/559e9aa9d0c781d6cbf3208df945678b.jpg";
			// The batch calls OnCompleted once the download finishes, so the manager receives the
			// model only after the image is cached.
			var batch = new Batch(new string[]{url}, OnCompleted);
			cache.Download(batch);
		}

		public void OnCompleted() {
			manager.ApplyModel(_model, new MissionContext(bus));
		}

		public void Update(){
			// R reapplies the stored model with a fresh context without downloading again.
			if (Input.GetKeyDown(KeyCode.R)) {
				OnCompleted();
			}
		}

	}

}
