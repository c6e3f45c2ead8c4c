using UnityEngine;

namespace Fenremex.Core.Network
{
	public interface IAudioDownloader
	{
		void Download(Batch batch);

		/// <summary>
		/// The cached clip of a downloaded url; null when it is not in the cache.
		/// </summary>
		AudioClip GetAudioClip(string url);

		void Flush();
	}
}
