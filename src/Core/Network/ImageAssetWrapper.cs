using UnityEngine;

namespace Fenremex.Core.Network
{
	public class ImageAssetWrapper : AssetWrapper
	{
		/// <summary>
		/// Null when the answer held no image.
		/// </summary>
		public Sprite sprite { get; private set; }

		protected override void Read(WWW www)
		{
			if (string.IsNullOrEmpty(www.error))
				sprite = ImageDownloader.ToSprite(www.texture);
		}
	}
}
