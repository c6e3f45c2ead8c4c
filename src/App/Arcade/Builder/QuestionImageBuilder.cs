/*
 * Builds the ContentModel for an image question. The same JSON is read twice: as QuestionLite for
 * the text and image, and by QuestionMediasBuilder, whose first entry supplies the audio URL.
 */
using Fenremex.App.Arcade.Lite;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.App.Arcade.Builder
{
    public class QuestionImageBuilder
    {
        [Inject("AudioCache20")]
        IAudioDownloader audioDownloader;

        [Inject("ImageCache20")]
        IImageDownloader imageDownloader;

        [Inject]
        private QuestionMediasBuilder qmBuilder;

        [Inject]
        public QuestionImageBuilder()
        {
        }

        public ContentModel Build(JsonObject data)
        {
            QuestionLite lite = SimpleJson.SimpleJSON.DeserializeObject<QuestionLite>(data);
            ContentModel [] qms = this.qmBuilder.Build (data);
            // The image prefers text_image_url and falls back to image_url when that is null or
            // empty. audio_url stays null when there are no question medias.
            ContentModel model = new ContentModel
            {
                id = lite.id,
                text = lite.question,
                image_url = !string.IsNullOrEmpty(lite.text_image_url) ? lite.text_image_url : lite.image_url,
                audio_url = qms.Length <= 0 ? null : qms [0].audio_url
            };
            model.image_url_sprite = imageDownloader.GetImage(model.image_url);
            // Unlike the image, the clip is requested only when an audio URL exists.
            model.audio_url_clip = !string.IsNullOrEmpty(model.audio_url) ? audioDownloader.GetAudioClip(model.audio_url) : null;
            return model;
        }
    }
}
