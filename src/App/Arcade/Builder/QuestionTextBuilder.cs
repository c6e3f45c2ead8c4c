/*
 * Builds one ContentModel for a text question from its id, question text and audio URL, fetching
 * the clip from the audio cache.
 */
using Fenremex.App.Arcade.Lite;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.App.Arcade.Builder
{
	public class QuestionTextBuilder
	{
        /// <summary>
        /// Keeps the last deserialized question, replaced on each Build, so fields such as
        /// question_type stay readable.
        /// </summary>
        public QuestionLite lite { get; private set; }

		[Inject ("AudioCache20")]
		IAudioDownloader audioDownloader;

		[Inject]
		public QuestionTextBuilder ()
		{
		}

		public ContentModel Build (JsonObject data)
		{
            lite = SimpleJson.SimpleJSON.DeserializeObject<QuestionLite>(data);
			ContentModel model = new ContentModel
			{
                id = lite.id,
                text = lite.question,
                audio_url = lite.audio_url
			};
			model.audio_url_clip = audioDownloader.GetAudioClip(model.audio_url);
			return model;
		}
	}
}
