/*
 * Shows "Choose N answers." above a choice question, with localized text around the count, when
 * more than one answer is correct; otherwise the panel is hidden.
 */
using Fenremex.App.Context;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.QuestionType_Choice {
    public class MultiselectHintPanel : MonoBehaviourV2 {
        [Inject]
        private Fenremex.Core.i18n.Babel babel;

        [InjectComponent("leftText")]
        private Text leftText;

        [InjectComponent("middleText")]
        private Text middleText;

        [InjectComponent("rightText")]
        private Text rightText;

        public void ApplyModel(ChoiceQuestionModel model) {
            // With 0 or 1 correct answers the panel is hidden, since there is no count worth
            // showing.
            if (model.choiceCount > 1) {
                gameObject.SetActive (true);
                leftText.text = babel.GetText ("Choose");
                middleText.text = model.choiceCount.ToString ();
                rightText.text = babel.GetText ("answers.");
            } else {
                gameObject.SetActive (false);
            }
        }
    }
}
