/*
 * Test harness for ImageAnswerButton. It fills the mock ContentModel with the scene's sprite and
 * clip, resizes the button target based on audio, applies the model and plays the appear
 * animation. Public methods trigger the result states by hand.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.TDD;
using Fenremex.App;
using Fenremex.App.Arcade;
using Fenremex.App.Context;
using Fenremex.Core;
using Fenremex.App.Mission;
using Fenremex.Core.i18n;
using Fenremex.Core;
using Fenremex.App.Login;

using Fenremex.App.QuestionType_Choice;
using Fenremex.App.UI;

namespace Fenremex.TDD {
    public class ux_ImageAnswerButton : ComponentTester<ContentModel> {
        public AudioClip clip;
        public Sprite image;

        public SkinModel skin;
        public RectTransform buttonTarget;

        [InjectComponent("ImageAnswerButton")]
        private ImageAnswerButton imageAnswerButton;

        protected override string TestCaseURL {
            get {
                return "/mission/image-answer-button";
            }
        }

        void ApplyModel(ContentModel model) {
            ParseModelFromMockData (model);
            imageAnswerButton.ApplyModel (model);
            imageAnswerButton.Appear();
        }

        /// <summary>
        /// An audio URL turns on the speaker and makes the target 455 by 600 instead of 455 by 455,
        /// leaving room for the speaker button.
        /// </summary>
        void ParseModelFromMockData(ContentModel model) {
            if (!string.IsNullOrEmpty (model.image_url)) {
                model.image_url_sprite = image;
            }

            if (string.IsNullOrEmpty (model.audio_url)) {
                model.speaker_visible = false;
                buttonTarget.sizeDelta = new Vector2(455, 455);
            } else {
                model.speaker_visible = true;
                model.audio_url_clip = clip;
                buttonTarget.sizeDelta = new Vector2(455, 600);
            }
        }

        public void SetCorrect() {
            imageAnswerButton.SetAnsweredCorrect ();
        }

        public void SetWrong() {
            imageAnswerButton.SetAnsweredWrong ();
        }

        public void SetChecked() {
            imageAnswerButton.SetAnsweredChecked ();
        }

        /// <summary>
        /// Has no body, so it changes nothing.
        /// </summary>
        public void ResetNeutral() {
        }
    }
}
