using Fenremex.Core.IOC;
using Fenremex.Core.JSON;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Arcade;
using Signals = Fenremex.App.MissionSignals;
using Fenremex.App.QuestionType_ExtremeMultiSelect;

namespace Fenremex.TDD
{
    public class ux_BubblePopperStart : ComponentTester<SimpleJson.JsonObject>
    {
        [Inject]
        private ExtremeMultiSelectQuestionModelBuilder modelBuilder;

        [InjectComponent("screen")]
        private BubblePopperStartScreenManager screen;

        [Inject]
        QuestionTextBuilder questionTextBuilder;

        private SimpleJson.JsonObject model;

        protected override string TestCaseURL =>
#if !PARTNER
            "/mission/question-type/bubble-popper";
#else
            "/mission/bubble-popper/question";
#endif

        void ApplyModel(SimpleJson.JsonObject model)
        {
            screen.gameObject.SetActive(true);
            this.model = model;

            ExtremeMultiSelectQuestionModel questionModel = modelBuilder.Build(model);
            ContentModel questionContentModel = questionTextBuilder.Build(model);

            screen.ApplyModel(questionContentModel);

            bus.DelayedPublish("cmd://extreme-multiselect/start-game");
        }


        public void Update()
        {
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.M))
            {
                ApplyModel(model);
            }
        }
    }
}
