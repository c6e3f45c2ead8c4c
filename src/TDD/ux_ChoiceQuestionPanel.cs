/*
 * Test harness that turns test-case JSON into a ChoiceQuestionModel and shows it in a
 * ChoiceQuestionPanel. It converts the question type string, builds the model, resolves image and
 * audio names from the scene's sprite and audio sets, and wires the scroll references before
 * applying.
 */
using UnityEngine;
using UnityEngine.UI;

using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.App.Arcade;
using Fenremex.App.Context;
using Fenremex.Core;
using Fenremex.App.Mission;
using Fenremex.App.QuestionType_Basic;
using Fenremex.App.QuestionType_Choice;

using Fenremex.App.UI;

using Fenremex.TDD;
using SimpleJson;
using Fenremex.Core.ZeroQ;


namespace Fenremex.TDD {
    public class ux_ChoiceQuestionPanel : ComponentTester<JsonObject> {
        /// <summary>
        /// The test case URL is set in the inspector, so one harness can load several cases.
        /// </summary>
        public string testCaseURL;
        public ScrollRect scroller;
        public RectTransform contentPanel;

        [InjectComponent("choiceQuestion")] private ChoiceQuestionPanel selectQuestionScreen;

        [Inject ("answerIcons")] ImageItemList answerIcons;
        [Inject ("answerAudios")] AudioModelSet audios;

        [Inject] private ChoiceQuestionModelBuilder builder;

        protected override string TestCaseURL { get { return testCaseURL; } }

        void ApplyModel(JsonObject json) {
            var qtype = QuestionType.FromApiQType ((string)json ["question_type"]);
            // The builder reads this key as a QuestionType, so it must be set before Build.
            json ["question_type_impl"] = qtype;

            var model = builder.Build (json);

            // Answers without an image or audio name keep their sprite and clip unset.
            foreach (var answer in model.answers) {
                if (answer.model.image_url != null) {
					answer.model.image_url_sprite = answerIcons.NameToSprite(answer.model.image_url);
                }
                if (answer.model.audio_url != null) {
                	answer.model.audio_url_clip = audios.NameToAudioModel(answer.model.audio_url).clip;
                }
            }
			
			// These are assigned before ApplyModel because the panel passes them to the smooth
			// scroller there.
			selectQuestionScreen.scrollRect = scroller;
			selectQuestionScreen.contentPanel = contentPanel;
            // A new MissionContext on this harness's bus gets the AnswerAndNext result.
            selectQuestionScreen.ApplyModel(model, new MissionContext(bus));
        }
    }
}
