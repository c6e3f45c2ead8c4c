namespace Fenremex.App.QuestionType_ColoringPicture {
    using System.Collections;
    using UnityEngine;
    using Fenremex.Core.IOC;
    using Fenremex.App.Mission;
    using Fenremex.App.Question;
    using Fenremex.App.Arcade.Builder;

    // Screen for missions that display Coloring Picture questions
    public class ColoringPictureQuestionScreen : MonoBehaviourV2, IMissionScreen {

        public RectTransform gameRect;
        public RectTransform contentContainer;
        [InjectComponent("Question")]
        QuestionText question;
        [InjectComponent("ActionButtonPanel")]
        ButtonPanel buttonPanel;
        [InjectComponent("ColorCarousel")]
        ColorCarouselPanel colorCarouselPanel;
        [InjectComponent("ColoringGame")]
        ColoringGame gamePanel;

        // Local private members
        [Inject]
        ColoringPictureModelBuilder colorModelBuilder;
        [Inject]
        QuestionTextBuilder questionTextBuilder;
        [Inject]
        QuestionImageBuilder questionImageBuilder;

        public ColoringPictureQuestionScreen() {}

        /// <summary>
        /// Expects a SimpleJSON object. Both builders read the same data, so text and colouring
        /// settings come from one source.
        /// </summary>
        public void ApplyModel(object model, MissionContext context) {
            var data = (SimpleJson.JsonObject)model;

            var questionModel = questionTextBuilder.Build(data);
            var colorModel = colorModelBuilder.Build(data);

            // Push question text
            question.ApplyModel(questionModel);

            // Send init data to button panel
            buttonPanel.ApplyModel(colorModel);

            // Send init data to game panel
            gamePanel.ApplyModel(colorModel, context);

            // Runs after the game panel has its model, so the default colour is set on a panel
            // that is already set up.
            colorCarouselPanel.InitializeDefaultColor();

            // Resize game rect to fill the screen
            // Place coroutine in a wait-for-end-of-frame function to resize RectTransform to screen correctly.
            StartCoroutine(FixLayout());
        }

        // This fixes a problem with the game panel not snapping to the top of the parent object. Wait for screen to
        // render first before we manipulate object. There is no event that triggers after the UI has updated, hence the
        // wait cycle.
        IEnumerator FixLayout() {
            // Layout is only settled after the frame renders. Reading contentContainer sooner can
            // give a stale height.
            yield return new WaitForEndOfFrame();
            logger.Debug("Offset: {0}", contentContainer.sizeDelta.y);
            // Moves the game rect's bottom edge up by the content height. With a 240 high
            // container the rect starts 240 units from the bottom.
            gameRect.offsetMin = new Vector2(0, contentContainer.sizeDelta.y);
            // The drawing panel is set up only after the resize, so the textures get the final
            // rect size.
            gamePanel.InitializeDrawingPanel();
        }
    }
}
