/*
 * Manual test harness for the highlight question screen. ApplyModel sets the mission locale to
 * French, stores the model and downloads a sample image through the shared cache. Once that batch
 * completes, OnCompleted passes the stored model with a fresh mission context to the highlight
 * manager. Pressing R repeats that step.
 */
using UnityEngine;
using Fenremex.App.Question;
using Fenremex.App.QuestionType_Highlight;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.TDD;
using Fenremex.App.Mission;
using Fenremex.Core.i18n;

public class ux_QuestionType_Highlight : ComponentTester<SimpleJson.JsonObject>
{
	[InjectComponent("HighlightQuestionManager")]
	private HighlightQuestionManager manager;
	[Inject("ImageCache20")]
	private IImageDownloader cache;


	protected override string TestCaseURL {
		get {
			return "/mission/question-type/highlight";
		}
	}

	private SimpleJson.JsonObject _model;

	private void ApplyModel (SimpleJson.JsonObject model)
	{
		Fenremex.App.Mission.Preprocess.localeName = FenremexLocale.fr_FR.Name;
		_model = model;
		var batch = new Batch (new string[]{ "https://images.example/images/questions/sample-question.jpg" }, OnCompleted);
		cache.Download (batch);
	}

	public void OnCompleted ()
	{
		manager.ApplyModel (_model, new MissionContext (bus));
	}

	public void Update() {
		if (Input.GetKeyDown (KeyCode.R)) {
			OnCompleted ();
		}

	}

}
