/*
 * Test harness that feeds each JSON drag-and-drop test case into the drag-and-drop screen, with a
 * new MissionContext on the tester's bus.
 */
namespace Fenremex.TDD {
	using UnityEngine;
	using UnityEngine.UI;
    using SimpleJson;

    using Fenremex.Core;
    using Fenremex.Core.IOC;
    using Fenremex.App.Mission;
    using Fenremex.App.QuestionType_DragnDrop;

	public class ux_QuestionType_DragnDrop: ComponentTester<JsonObject> {
        protected override string TestCaseURL {
            get {
                return "/mission/question-type/drag-drop";
            }
        }

        [InjectComponent("screen")]
        DragnDropQuestionManager dndScreen;
        [Inject]
        DragnDropQuestionModelBuilder modelBuilder;

        void ApplyModel(JsonObject model) {
            // The object cast calls the JSON overload, so the screen's own builder makes the
            // model.
            dndScreen.ApplyModel((object)model, new MissionContext(bus));
        }
    }
}
