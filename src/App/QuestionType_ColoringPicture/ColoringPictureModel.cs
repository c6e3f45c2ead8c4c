/*
 * Holds the fields a coloring-picture question needs and builds them from JSON. The builder turns
 * the JsonObject into a QuestionLite, copies its id, image URL and display type, then asks the
 * injected "ImageCache20" downloader for the sprite at that URL.
 */
using System.Linq;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using Fenremex.App.Mission;
using Fenremex.App.Arcade.Lite;
using Fenremex.Core;
using UnityEngine;
using SimpleJson;

namespace Fenremex.App.QuestionType_ColoringPicture {
	// Instantiated from JsonObject, the QuestionLite.
	public class ColoringPictureModel {
		public string id;
		/// <summary>
		/// Compared with "freedraw" by ButtonPanel and ColoringGame to choose between blank-canvas
		/// and color-in mode.
		/// </summary>
		public string display_type;
		public string image_url;
		public Sprite image_url_sprite;
	}

	[Singleton]
	public class ColoringPictureModelBuilder {
		[Inject("ImageCache20")]
		IImageDownloader imageDownloader;

		[Inject]
		public ColoringPictureModelBuilder () {
		}

		public ColoringPictureModel Build(JsonObject data) {
			var lite = SimpleJSON.DeserializeObject<QuestionLite> (data);

			var model = new ColoringPictureModel {
				id = lite.id,
				image_url = lite.image_url,
				display_type = lite.display_type
			};

			// The sprite comes from the same "ImageCache20" downloader that the coloring-picture
			// tester fills before applying a model.
			model.image_url_sprite = imageDownloader.GetImage (model.image_url);

			return model;
		}
	}
}
