/*
 * Builds one ContentModel from a did-you-know payload by copying its text and audio URL and
 * fetching the clip through the audio cache; no image is set.
 */
using Fenremex.App.Arcade.Lite;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using SimpleJson;

namespace Fenremex.App.Arcade.Builder
{
	public class DidYouKnowBuilder
	{
		[Inject ("AudioCache20")]
		IAudioDownloader audioDownloader;

		[Inject]
		public DidYouKnowBuilder ()
		{	
		}

		public ContentModel Build (JsonObject data)
		{
            DidYouKnowLite lite = SimpleJson.SimpleJSON.DeserializeObject<DidYouKnowLite>(data);
			ContentModel model = new ContentModel
			{
                id = lite.id,
                text = lite.did_you_know,
                audio_url = lite.did_you_know_audio_url
			};
			// The clip is requested whatever audio_url holds.
			model.audio_url_clip = audioDownloader.GetAudioClip(model.audio_url);
			return model;
		}
	}
}
