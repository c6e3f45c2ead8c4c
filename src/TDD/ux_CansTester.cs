/*
 * A test harness that turns a test-case JSON into a choice model and feeds it to a can display
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App;
using Fenremex.App.Mission;
using Fenremex.App.UI;
using Fenremex.App.Arcade.Builder;
using Fenremex.Core.AssetPacker;
using Fenremex.Core;
using Fenremex.Core.UnityGUI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.Catapult;

namespace Fenremex.TDD {
  public class ux_CansTester : ComponentTester<SimpleJson.JsonObject> {
    
    public CansDisplayTypeController controller;
    
    [Inject]
    private ChoiceQuestionModelBuilder builder;
    
    protected override string TestCaseURL {
      get { return "/mission/question-type/catapult-cans"; }
    }
    
    private void ApplyModel(SimpleJson.JsonObject json) {
      // Fills question_type_impl from the API question_type string before building, replacing any
      // value already under that key.
      json["question_type_impl"] = QuestionType.FromApiQType((string)json["question_type"]);

      var choiceModel = this.builder.Build(json);
      
      controller.ApplyModel(choiceModel);
    }
  }
}
