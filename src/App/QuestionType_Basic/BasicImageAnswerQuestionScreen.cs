/*
 * Shows a basic question whose answers are images. From one JSON object it builds an image model,
 * a question text model and a choice model. It then shows one of two answer panels, chosen by
 * whether the answers carry audio. Both panels are hidden first, and the chosen panel gets the
 * shared scroll view before its model.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.Mission;
using Fenremex.App.Question;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.Core;
using Fenremex.Core.UnityGUI;
using Fenremex.Core.AssetPacker;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Audio;
using Fenremex.Core.IOC.Audio.Effects;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.TimelineEngine;
using Fenremex.App.QuestionType_Choice;

namespace Fenremex.App.QuestionType_Basic {
  public class BasicImageAnswerQuestionScreen : MonoBehaviourV2, IMissionScreen {
    [Inject]
    private ITimelineManager timeline;
    [InjectComponent("Question")]
    private QuestionText question;

    [InjectComponent("Image")]
    private RectTransform imageParent;
    private QuestionImage image;

    [InjectComponent ("imageAnswer")]
    private ChoiceQuestionPanel imageAnswers;
    [InjectComponent ("imageAnswerWithoutAudio")]
    private ChoiceQuestionPanel imageAnswersWithoutAudio;

    [Inject]
    private ChoiceQuestionModelBuilder choiceModelBuilder;
    [Inject]
    private QuestionTextBuilder questionTextBuilder;
    [Inject]
    private QuestionImageBuilder questionImageBuilder;

    public ScrollRect scrollRect;
    public RectTransform contentPanel;

    public void ApplyModel(object model, MissionContext context) {
      // The model must be a JsonObject; any other type throws at this cast.
      var json = (SimpleJson.JsonObject) model;
      if (image == null) {
        // The image is looked up once under the injected parent and then cached.
        image = imageParent.GetComponentInChildren<QuestionImage>();
      }

      var imageModel = this.questionImageBuilder.Build(json);
      image.ApplyModel(imageModel, scrollRect);

      var textModel = this.questionTextBuilder.Build(json);
      question.ApplyModel(textModel);

      var choiceModel = this.choiceModelBuilder.Build(json); 
      
      // Hiding both panels first leaves only the chosen one visible when the question changes.
      DisableAll ();

      if (choiceModel.answersHaveAudio)
      {
        imageAnswers.gameObject.SetActive(true);
        // The panel gets the screen's scroll view and content panel before its model is applied.
        imageAnswers.contentPanel = contentPanel;
        imageAnswers.scrollRect = scrollRect;
        imageAnswers.ApplyModel (choiceModel, context);
      }
      else
      {
        imageAnswersWithoutAudio.gameObject.SetActive(true);
        imageAnswersWithoutAudio.contentPanel = contentPanel;
        imageAnswersWithoutAudio.scrollRect = scrollRect;
        imageAnswersWithoutAudio.ApplyModel (choiceModel, context);
      }
     
    }

    void DisableAll ()
    {
      imageAnswers.gameObject.SetActive(false);
      imageAnswersWithoutAudio.gameObject.SetActive(false);
        
    }
  }
}
