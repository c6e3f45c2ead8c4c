/*
 * A test harness that builds a choice model from a test-case JSON and feeds it to a panel display
 * controller. Before that, it turns each answer's image and audio names into a sprite and an audio
 * clip, using the injected icon list and audio set.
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
  public class ux_PanelsTester : ComponentTester<SimpleJson.JsonObject> {
    
    public PanelsDisplayTypeController controller;
    
    [Inject]
    private ChoiceQuestionModelBuilder builder;
    
    [Inject ("answerIcons")]
    private ImageItemList answerIcons;
    
    [Inject ("answerAudios")]
    private AudioModelSet audios;
    
    protected override string TestCaseURL {
      get { return "/mission/question-type/catapult-panels"; }
    }
    
    private void ApplyModel(SimpleJson.JsonObject json) {
      // Fills question_type_impl from the API question_type string before building, replacing any
      // value already under that key.
      json["question_type_impl"] = QuestionType.FromApiQType((string)json["question_type"]);

      var choiceModel = this.builder.Build(json);
      foreach(var answer in choiceModel.answers)
      {
        // Only answers that name an image or audio get it resolved; the rest keep what the builder
        // produced.
        if(answer.model.image_url != null)
        {
          answer.model.image_url_sprite = answerIcons.NameToSprite(answer.model.image_url);
        }
        if(answer.model.audio_url != null)
        {
          // Looks the name up as an audio model and stores only that model's clip on the answer.
          answer.model.audio_url_clip = audios.NameToAudioModel(answer.model.audio_url).clip;
        }
      }
      
      controller.ApplyModel(choiceModel);
    }
  }
}
