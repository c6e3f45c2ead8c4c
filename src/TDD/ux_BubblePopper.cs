using Fenremex.Core.IOC;
using Fenremex.App.QuestionType_ExtremeMultiSelect;
using Fenremex.App.Arcade;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Mission;
using Fenremex.Core.Signaling;

namespace Fenremex.TDD
{
    public class ux_BubblePopper : ComponentTester<SimpleJson.JsonObject>
    {
        [Inject]
        private ExtremeMultiSelectQuestionModelBuilder modelBuilder;

        [InjectComponent("screen")]
        private BubblePopperQuestionManager screen;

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
            this.model = model;

            ExtremeMultiSelectQuestionModel questionModel = modelBuilder.Build(model);
            ContentModel questionContentModel = questionTextBuilder.Build(model);

            screen.ApplyModel(questionModel, questionContentModel, new MissionContext(bus));

            bus.DelayedPublish("cmd://extreme-multiselect/start-game");
        }


        public void Update()
        {
            if(UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.M))
            {
                ApplyModel(model);
            }

        }
    }
}
