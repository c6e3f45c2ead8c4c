/*
 * Fills a question panel from a ContentModel. When a clip is present, an audio button is shown and
 * plays it at once. The text area is hidden when there is no text. Flexible widths are set so that
 * whichever element is visible fills the row, and colors come from questionSkin, which must be
 * assigned.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.App.Arcade;
using Fenremex.Core.Extensions;
using Fenremex.App.Question;
using Fenremex.App.UI;
using UnityEngine.UI;


namespace Fenremex.App.Question
{
    public class QuestionText : MonoBehaviourV2
    {
        [InjectComponent("Text")] FenremexText text;
        [InjectComponent("AudioButton")] AudioButton audioButton;
        public SkinModel questionSkin;

        public Image background;
        public LayoutElement audioButtonContainerLayout;
        public LayoutElement textContainerLayout;

        protected override void AfterAwake()
        {
            base.AfterAwake();
        }

        public void ApplyModel(ContentModel model)
        {
            // When audio is present, the clip plays immediately on apply as well as being
            // available from the button.
            if (model.audio_url_clip != null)
            {
                this.audioButtonContainerLayout.gameObject.SetActive(true);
                audioButton.ApplyModel(new AudioModel()
                {
                    clip = model.audio_url_clip
                });

                audioButton.PlayQuestionAudio();
            }
            else
            {
                this.audioButtonContainerLayout.gameObject.SetActive(false);
            }

            // Without text, the audio container takes flexible width 1 and fills the row. With
            // text, it drops to 0 so the text gets the spare width.
            if (string.IsNullOrEmpty(model.text))
            {
                this.textContainerLayout.flexibleWidth = 1;
                this.textContainerLayout.gameObject.SetActive(false);
                audioButtonContainerLayout.flexibleWidth = 1;
            }
            else
            {
                this.textContainerLayout.flexibleWidth = 1;
                this.textContainerLayout.gameObject.SetActive(true);
                audioButtonContainerLayout.flexibleWidth = 0;
            }

            background.color = questionSkin.panel;
            text.color = questionSkin.button_text;
            text.text = model.text;
        }
    }

    public class QuestionTextModel
    {
        public AudioModel audio_model;
        public string text;
    }
}
