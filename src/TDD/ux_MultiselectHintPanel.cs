/*
 * Test harness that passes a ChoiceQuestionModel from the multiselect test case to
 * MultiselectHintPanel.
 */
using Fenremex.App.Arcade;
using Fenremex.App.QuestionType_Choice;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.TDD;
using UnityEngine;

namespace Fenremex.TDD {
    public class ux_MultiselectHintPanel : ComponentTester<ChoiceQuestionModel> {
        [InjectComponent("MultiselectHintPanel")]
        private MultiselectHintPanel multiSelectHintPanel;

        protected override string TestCaseURL { get { return "/mission/question-type/text-multiselect"; } }

        void ApplyModel(ChoiceQuestionModel model) {
            multiSelectHintPanel.ApplyModel (model);

        }
    }
}
