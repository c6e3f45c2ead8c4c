using Fenremex.App.Mission;
using Fenremex.App.QuestionType_Puzzle;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;

namespace Fenremex.TDD
{
    /// <summary>
    /// Test screen for the puzzle question. It starts the audio download when audio_url is
    /// non-empty and always starts the image download. It counts how many downloads it started and
    /// passes the raw JSON to the puzzle screen once that many completions have come back.
    /// </summary>
    public class ux_PuzzleGame : ComponentTester<SimpleJson.JsonObject>
    {
        protected override string TestCaseURL
        {
            get
            {
                return "/mission/question-type/puzzle";
            }
        }

        [InjectComponent("PuzzleGame")]
        private PuzzleQuestionScreen game;

        [Inject("ImageCache20")]
        private IImageDownloader imageDownloader;

        [Inject("AudioCache20")]
        private IAudioDownloader audioDownloader;

        private SimpleJson.JsonObject _model;

        private int counterDownload;
        private int counterDownloaded;

        private void ApplyModel(SimpleJson.JsonObject model)
        {
            _model = model;
            counterDownload = 0;
            counterDownloaded = 0;

            // Null or empty audio_url skips the audio download, so only the image is awaited.
            if (!string.IsNullOrEmpty((string)_model["audio_url"]))
            {
                counterDownload++;
                Batch batch = new Batch(new[] { (string)_model["audio_url"] }, OnCompleted);
                audioDownloader.Download(batch);
            }

            Batch batch2 = new Batch(new[] { (string)_model["image_url"] }, OnCompleted);
            imageDownloader.Download(batch2);
            counterDownload++;
        }

        private void OnCompleted()
        {
            counterDownloaded++;
            // With audio, counterDownload is 2 and the game is applied on the second completion;
            // without audio, on the first.
            if (counterDownloaded >= counterDownload)
            {
                // Each call builds a new MissionContext on this tester's bus.
                game.ApplyModel(_model, new MissionContext(bus));
            }
        }
    }
}
