/*
 * Converts the question_medias array of a JSON payload into ContentModel entries, one per media in
 * the same order. The sprite and clip for each entry are fetched from the image and audio caches.
 * QuestionImageBuilder calls Build and reads only the first entry's audio URL.
 */
using Fenremex.App.Arcade.Lite;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.App.Arcade.Builder
{
    public class QuestionMediasBuilder
    {
        /// <summary>
        /// Last deserialized payload, overwritten by each Build. can_display and display_order
        /// survive only here, because they are not copied into the models.
        /// </summary>
        public QuestionMediasLite questionMediasLite { get; private set; }

        [Inject("ImageCache20")]
        IImageDownloader imageDownloader;

        [Inject("AudioCache20")]
        IAudioDownloader audioDownloader;

        [Inject]
        public QuestionMediasBuilder()
        {
        }

        public ContentModel[] Build(JsonObject data)
        {
            questionMediasLite = SimpleJson.SimpleJSON.DeserializeObject<QuestionMediasLite>(data);
            QuestionMediaLite[] mediaLites = questionMediasLite.question_medias;
            // A missing array returns an empty result, so callers such as QuestionImageBuilder can
            // test Length without a null check.
            if (mediaLites == null) {
                return new ContentModel[0];
            }
            ContentModel[] modelseq = new ContentModel[mediaLites.Length];
            for (int i = 0; i < mediaLites.Length; i++) {
                QuestionMediaLite lite = mediaLites [i];

                ContentModel model = new ContentModel
                {
                    id = lite.id,
                    text = lite.text,
                    audio_url = lite.audio_url,
                    image_url = lite.image_url,
                    background_color = lite.background_color,
                    foreground_color = lite.foreground_color,
                };
                model.image_url_sprite = imageDownloader.GetImage (model.image_url);
                model.audio_url_clip = audioDownloader.GetAudioClip (model.audio_url);
                modelseq[i] = model;
            }

            return modelseq;
        }
    }
}
