/*
 * Shows the memory question's prompt and wires its action button. An audio button appears and
 * plays at once only when the content has a clip. The text container is hidden when the text is
 * null or empty, and the audio container then takes the free width. Colors come from questionSkin.
 * The action button publishes the show-collected command, which toggles the manager between the
 * game and the collected view.
 */
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using UnityEngine.UI;
using Fenremex.App.Arcade;

namespace Fenremex.App.QuestionType_Memory
{
    public class QuestionMemoryText : MonoBehaviourV2
    {

        [InjectComponent("Text")]
        private FenremexText text;

        [InjectComponent("AudioButton")]
        private AudioButton audioButton;

        public SkinModel questionSkin;
        public Image background;

        public LayoutElement audioButtonContainerLayout;
        public LayoutElement textContainerLayout;

        public ActionButtonIcon actionButton;

        protected override void AfterAwake()
        {
            base.AfterAwake();
        }

        public void ApplyModel(ContentModel model)
        {
            // Without a clip the whole audio container is hidden.
            if (model.audio_url_clip != null)
            {
                this.audioButtonContainerLayout.gameObject.SetActive(true);
                this.audioButton.ApplyModel(new AudioModel() { clip = model.audio_url_clip });
                this.audioButton.PlayQuestionAudio();
            }
            else
            {
                this.audioButtonContainerLayout.gameObject.SetActive(false);
            }

            if (string.IsNullOrEmpty(model.text))
            {
                this.textContainerLayout.gameObject.SetActive(false);
                // With no text shown, flexibleWidth 1 lets the audio button container fill the
                // row; with text it is set to 0 so the text gets the space.
                this.audioButtonContainerLayout.flexibleWidth = 1;
            } else
            {
                this.textContainerLayout.gameObject.SetActive(true);
                this.audioButtonContainerLayout.flexibleWidth = 0;
            }

            this.background.color = questionSkin.panel;

            this.text.color = questionSkin.button_text;
            this.text.text = model.text;

            // Each press sends cmd_Show_Collected_Cards, which flips MemoryQuestionManager between
            // the game and collected scrollers.
            this.actionButton.ApplyModel(new ButtonModel()
            {
                command = MemoryQuestionSignals.cmd_Show_Collected_Cards,
                audioFX_clipName = "sfx://button/forward"
            });


        }
    }
}
