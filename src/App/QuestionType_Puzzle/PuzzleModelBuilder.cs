/*
 * Singleton that turns a puzzle question's JSON into a PuzzleModel. It deserializes a lite
 * question and copies its id, image URL and piece count. It then asks the injected image cache for
 * the sprite at that URL.
 */
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;

namespace Fenremex.App.QuestionType_Puzzle
{
	[Singleton]
	public class PuzzleModelBuilder
	{
		[Inject("ImageCache20")]
		IImageDownloader imageDownloader;

		[Inject]
		public PuzzleModelBuilder()
		{

		}

		public PuzzleModel Build(JsonObject data)
		{
			var lite = SimpleJSON.DeserializeObject<App.Arcade.Lite.QuestionLite>(data);
			var model = new PuzzleModel
			{
				id = lite.id,
				image_url = lite.image_url,
				pieces_count = lite.pieces_count
			};

			model.image_url_sprite = imageDownloader.GetImage(model.image_url);

			return model;
		}
	}
}
