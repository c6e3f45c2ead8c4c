/*
 * Downloads AudioClips in batches and caches each finished download's audioClip by its url.
 */
using UnityEngine;

namespace Fenremex.Core.Network
{
	public class AudioDownloader : DownloadCache<AudioClip>, IAudioDownloader
	{
		public AudioDownloader(int capacity) : base(capacity)
		{
		}

		public AudioClip GetAudioClip(string url)
		{
			return Get(url);
		}

		protected override AudioClip FromDownload(WWW www)
		{
			return www.audioClip;
		}
	}
}
