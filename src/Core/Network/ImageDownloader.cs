using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Images become sprites of the whole downloaded texture, pivot in the centre.
	/// </summary>
	public class ImageDownloader : DownloadCache<Sprite>, IImageDownloader
	{
		public ImageDownloader(int capacity) : base(capacity)
		{
		}

		public Sprite GetImage(string url)
		{
			return Get(url);
		}

		protected override Sprite FromDownload(WWW www)
		{
			return ToSprite(www.texture);
		}

		internal static Sprite ToSprite(Texture2D texture)
		{
			if (texture == null)
				return null;
			return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		}
	}
}
