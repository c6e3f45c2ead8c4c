/*
 * Turns a JSON answers payload into display-ready ContentModel entries. Build deserializes the
 * payload into AnswersLite and keeps it in answersLite. It then maps each answer, in order, to a
 * ContentModel and asks the image and audio caches for its sprite and clip.
 */
using Fenremex.App.Arcade.Lite;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.App.Arcade.Builder
{
	public class AnswersBuilder
	{
        /// <summary>
        /// Holds the last deserialized payload and is replaced on each Build. Fields such as
        /// is_correct and display_order are kept only here, because they are not copied into the
        /// models.
        /// </summary>
        public AnswersLite answersLite { get; private set; }

		[Inject ("ImageCache20")]
		IImageDownloader imageDownloader;

		[Inject ("AudioCache20")]
		IAudioDownloader audioDownloader;

        [Inject]
        public AnswersBuilder ()
		{
		}

		public ContentModel[] Build (JsonObject data)
		{
            this.answersLite = SimpleJson.SimpleJSON.DeserializeObject<AnswersLite>(data);

            // A null or missing answers key yields an empty array rather than null.
            ContentModel[] modelseq = new ContentModel[0];
            if (answersLite.answers != null) {
                modelseq = new ContentModel[answersLite.answers.Length];
                for (int i = 0; i < answersLite.answers.Length; i++)
                {
                    AnswerLite lite = answersLite.answers[i];
                    ContentModel model = new ContentModel
                    {
                        id = lite.id,
                        text = lite.answer,
                        audio_url = lite.audio_url,
                        image_url = lite.image_url,
                        background_color = lite.background_color,
                        foreground_color = lite.foreground_color,
                    };
                    model.image_url_sprite = imageDownloader.GetImage(model.image_url);
                    model.audio_url_clip = audioDownloader.GetAudioClip(model.audio_url);
                    modelseq[i] = model;
                }
            }
            return modelseq;
		}
	}
}
