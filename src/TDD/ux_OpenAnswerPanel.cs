/*
 * Test screen that feeds an open-question case, under the path in TestCaseURL, into
 * OpenAnswerPanel with a new MissionContext.
 */
using Fenremex.App.Mission;
using Fenremex.App.QuestionType_Open;
using Fenremex.Core.IOC;

namespace Fenremex.TDD
{
    public class ux_OpenAnswerPanel : ComponentTester<OpenQuestionModel>
    {
        protected override string TestCaseURL
        {
            get
            {
                return "/mission/question-type/open";
            }
        }

        [InjectComponent("OpenAnswerPanel")]
        private OpenAnswerPanel openAnswerPanel;

        void ApplyModel(OpenQuestionModel model)
        {
            openAnswerPanel.ApplyModel(model, new MissionContext(bus));
        }
    }
}
