using UnityEngine;

namespace Fenremex.Core.Network
{
	public interface IImageDownloader
	{
		void Download(Batch batch);

		/// <summary>
		/// The cached sprite of a downloaded url; null when it is not in the cache.
		/// </summary>
		Sprite GetImage(string url);

		void Flush();
	}
}
