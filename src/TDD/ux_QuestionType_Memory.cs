/*
 * Test harness for the memory question screen at the given test case path. It downloads three card
 * images into the shared image cache and only then hands the stored JSON to the manager.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.App.QuestionType_Memory;
using Fenremex.App.Arcade.Builder;
using Fenremex.App.Arcade.Builder.QuestionTypes;

namespace Fenremex.TDD
{
    public class ux_QuestionType_Memory : ComponentTester<SimpleJson.JsonObject>
    {
        [InjectComponent(ComponentId.MemoryQuestionManager)]
        MemoryQuestionManager manager;
        [Inject(InstanceId.ImageCache20)]
        IImageDownloader cache;
        SimpleJson.JsonObject _model;

        protected override string TestCaseURL
        {
            get { return   "/mission/question-type/memory";}
        }

        private void ApplyModel(SimpleJson.JsonObject model)
        {
            _model = model;
            string[] urls = new string[]
            {
                "https://cdn.example/wp-content/uploads/2015/07/07113528/Aap.png",
                "https://cdn.example/wp-content/uploads/2015/07/07113528/Vogel.png",
                "https://cdn.example/wp-content/uploads/2015/07/07113528/Vis.png"
            };
             // The manager is applied only in OnCompleted, after the batch finishes, so the
             // builder's image lookups in the same cache can find the downloaded pictures.
             Batch batch = new Batch(urls, OnCompleted);
            cache.Download(batch);
        }

        private void OnCompleted()
        {
            // A fresh MissionContext on this tester's bus receives the answer when the question
            // ends.
            manager.ApplyModel(_model, new  Fenremex.App.Mission.MissionContext(bus));
        }
    }
}
