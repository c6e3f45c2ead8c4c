/*
 * Mission screen that turns a JSON question into question text and a choice model, then hands them
 * to the catapult game through the games bridge. ApplyModel keeps the mission context, stores
 * parsed question and display types in the JSON, builds both models, and sends a tuple with the
 * display type, the choice model and the onboarding flag to PlayCatapult. Answer clicks arriving
 * on the bus toggle answers in that same model. Once every answer is set, the context moves on
 * with the correctness result. Disabling the screen disables the catapult through the bridge.
 */
using System.Collections;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Bridges;
using Fenremex.App.Mission;
using Fenremex.App.Question;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.ScreenUtil;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.Catapult
{
    public class CatapultProxyScreen : MonoBehaviourV2, IMissionScreen
    {
        [Inject]
        private ChoiceQuestionModelBuilder choiceModelBuilder;

        [Inject]
        private QuestionTextBuilder questionTextBuilder;

        [Inject("mainCanvas")]
        private Canvas mainCanvas;

        [Inject]
        private IGamesBridge gamesBridge;

        [InjectComponent("OnboardingGo")]
        CatapultOnBoarding catapultOnboardingManager;

        [InjectComponent("questionGo")]
        private QuestionText questionText;

        public RectTransform questionBody;

        private ChoiceQuestionModel model;
        private MissionContext context;
        /// <summary>
        /// Defaults to true. Only the three-argument ApplyModel changes it, and the new value
        /// carries over to later two-argument calls.
        /// </summary>
        private bool isOnBoardingCheck = true;

        [Subscribe("cmd://choice-question/question-clicked")]
        public void OnAnswerClicked(ChoiceAnswerModel answer)
        {
            // A click on an answer that is already picked deselects it, so repeated clicks toggle.
            if (answer.isAnswered)
            {
                model.UserDeselected(answer);
            }
            else
            {
                model.UserAnswered(answer);
            }

            // The mission only advances once the model reports every answer set, and only after
            // ApplyModel has supplied a context.
            if (model.DoesAllAnswered && context != null)
            {
                context.AnswerAndNext(model.isAnsweredCorrect);
            }
        }

        public void ApplyModel(object model, MissionContext context)
        {
            this.context = context;

            var modelJson = (JsonObject)model;

            QuestionType qType = QuestionType.FromApiQType((string)modelJson["question_type"]);
            // The parsed types are written back into the same JSON object that both builders
            // receive below.
            modelJson["question_type_impl"] = qType;

            QuestionDisplayType qDisplayType = new QuestionDisplayType((string)modelJson["display_type"]);
            modelJson["display_type_impl"] = qDisplayType;

            ContentModel questionBodyModel = questionTextBuilder.Build(modelJson);

            // This is the instance that OnAnswerClicked later updates and that travels to the game
            // inside the tuple.
            this.model = choiceModelBuilder.Build(modelJson);

            CatapultQuestionTuple tuple = new CatapultQuestionTuple
            {
                displayType = qDisplayType,
                model = this.model,
                IsOnBoardingCheck = isOnBoardingCheck
            };

            questionText.ApplyModel(questionBodyModel);
            gamesBridge.PlayCatapult(tuple);

        }

        public void ApplyModel(object model, MissionContext context, bool isOnBoardingCheck)
        {
            this.isOnBoardingCheck = isOnBoardingCheck;
            // The field is set first because the two-argument ApplyModel reads it when building
            // the tuple.
            ApplyModel(model, context);
        }

        private void ResizeCamera()
        {
            StartCoroutine(ResizeCameraCoroutine());
        }

        private IEnumerator ResizeCameraCoroutine()
        {
            // Two end-of-frame waits pass before the sizes are read, so the measurement comes from
            // after at least one full frame.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();

            ResizeCameraRect("CansCamera");
            ResizeCameraRect("CameraCatapult");
        }

        private void ResizeCameraRect(string camObjName)
        {
            Vector2 qBody = questionBody.sizeDelta;

            // GameObject.Find only returns an active object with exactly this name.
            Camera cam = GameObject.Find(camObjName).GetComponent<Camera>();
            Rect a = cam.rect;
            float my_height = mainCanvas.GetComponent<RectTransform>().rect.height;

            // Example: canvas height 1000 and body height 300 give a viewport height of 0.7 and y
            // of 0.3, so the camera draws into the viewport band from 0.3 to 1.0.
            a.height = (my_height - qBody.y) / my_height;
            a.y = 1 - a.height;

            cam.rect = a;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Runs after the base disable, so the catapult is switched off each time this screen
            // is disabled.
            gamesBridge.DisableCatapult();
        }

    }
}
