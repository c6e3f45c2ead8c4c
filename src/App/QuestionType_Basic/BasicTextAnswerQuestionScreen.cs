/*
 * Shows a basic question with text or open answers. It builds the image and text models from the
 * JSON and starts a full-screen video when the text builder's lite data holds a URL. It then uses
 * question_type_impl to build either an open-answer model or a choice model. All answer panels and
 * the multi-select hint are hidden first. Then the text panel or the open panel is shown, and the
 * hint gets the choice model only for multi-select questions.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.Mission;
using Fenremex.App.Question;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.Core;
using Fenremex.Core.AssetPacker;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Audio;
using Fenremex.Core.IOC.Audio.Effects;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.TimelineEngine;
using System.Collections.Generic;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.QuestionType_Open;

namespace Fenremex.App.QuestionType_Basic {
  public class BasicTextAnswerQuestionScreen : MonoBehaviourV2, IMissionScreen {
    [Inject]
    private ITimelineManager timeline;
    [InjectComponent("Question")]
    private QuestionText question;

    [InjectComponent("multiSelectHintPanel")]
    private MultiselectHintPanel multiSelectHintPanel;

    [InjectComponent("Image")]
    private RectTransform imageParent;
    private QuestionImage image;

    [InjectComponent("textAnswers")]
    private ChoiceQuestionPanel textAnswers;

    [InjectComponent("openQuestionAnswerPanel")]
    private OpenAnswerPanel openAnswerPanel;

    [Inject]
    private ChoiceQuestionModelBuilder choiceModelBuilder;

    [Inject]
    private OpenQuestionModelBuilder openModelBuilder;

    [Inject]
    private QuestionTextBuilder questionTextBuilder;

    [Inject]
    private QuestionImageBuilder questionImageBuilder;

    public ScrollRect scrollRect;
    public RectTransform contentPanel;

    public void ApplyModel(object model, MissionContext context) {
      var json = (SimpleJson.JsonObject) model;
      if (image == null) {
        image = imageParent.GetComponentInChildren<QuestionImage>();
      }

      var imageModel = this.questionImageBuilder.Build(json);
      image.ApplyModel(imageModel, scrollRect);

      var textModel = this.questionTextBuilder.Build(json);
      question.ApplyModel(textModel);

      // NOTE: Video Playback (stream)
      var video_url = this.questionTextBuilder.lite.video_url;
      if (!string.IsNullOrEmpty(video_url))
      {
          StartCoroutine(PlayStreamingVideo(video_url));
      } 
        
      // Expects question_type_impl to already hold a QuestionType object; the testers set it with
      // QuestionType.FromApiQType.
      var questionType = (QuestionType)json["question_type_impl"];

      OpenQuestionModel openQuestionModel = null;
      ChoiceQuestionModel choiceQuestionModel = null;

      // Only one of the two models is built; the other stays null.
      if (questionType.isOpen) {
        openQuestionModel = this.openModelBuilder.Build(json);
      } else {
        choiceQuestionModel = this.choiceModelBuilder.Build(json);
      }
      
      // Clears the panels from the previous question. If the type is neither text nor open, no
      // answer panel is shown after this.
      DisableAll();

      if (questionType.isText) {
        textAnswers.gameObject.SetActive(true);
        textAnswers.contentPanel = contentPanel;
        textAnswers.scrollRect = scrollRect;
        textAnswers.ApplyModel (choiceQuestionModel, context);
      } else if (questionType.isOpen) {
        openAnswerPanel.gameObject.SetActive(true);
        openAnswerPanel.contentPanel = contentPanel;
        openAnswerPanel.scrollRect = scrollRect;
        openAnswerPanel.ApplyModel (openQuestionModel, context);
      }

      if (questionType.isMultiSelect) {
        multiSelectHintPanel.ApplyModel(choiceQuestionModel);
      } else {
        multiSelectHintPanel.gameObject.SetActive(false);
      }
    }

    void DisableAll ()
    {
      multiSelectHintPanel.gameObject.SetActive(false);

      openAnswerPanel.gameObject.SetActive(false);
      textAnswers.gameObject.SetActive(false);

    }

    private IEnumerator PlayStreamingVideo(string video_url)
    {
        // Starts full-screen playback of the URL with a black background, full controls and
        // aspect-fit scaling, then waits until the end of the frame before logging.
        Handheld.PlayFullScreenMovie( video_url, Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.AspectFit );
        yield return new WaitForEndOfFrame(); 
		logger.Debug("Video playback completed.");
    }   
  }
}
