using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Downloads urls in batches and keeps the results, at most capacity of them: the least
	/// recently used ones are dropped when a new batch starts, except those of batches still
	/// running. A batch always completes on a later frame, even when all its urls are cached.
	/// </summary>
	public abstract class DownloadCache<T> where T : class
	{
		private readonly int capacity;
		private readonly Dictionary<string, T> entries = new Dictionary<string, T>();
		private readonly List<string> leastRecentFirst = new List<string>();
		private readonly HashSet<string> loading = new HashSet<string>();
		private readonly List<Batch> running = new List<Batch>();

		protected DownloadCache(int capacity)
		{
			this.capacity = capacity;
		}

		public void Download(Batch batch)
		{
			running.Add(batch);
			Trim();
			foreach (string url in batch.urls) {
				if (string.IsNullOrEmpty(url))
					continue;
				if (entries.ContainsKey(url))
					Touch(url);
				else if (loading.Add(url))
					CoroutineRunner.Run(Load(url));
			}
			CoroutineRunner.Run(CompleteNextFrame());
		}

		public void Flush()
		{
			entries.Clear();
			leastRecentFirst.Clear();
		}

		protected T Get(string url)
		{
			T asset;
			if (url == null || !entries.TryGetValue(url, out asset))
				return null;
			Touch(url);
			return asset;
		}

		/// <summary>
		/// The asset in a finished download; null when the answer holds none.
		/// </summary>
		protected abstract T FromDownload(WWW www);

		private IEnumerator Load(string url)
		{
			WWW www = WebRequests.Send(url, null, null);
			yield return www;

			loading.Remove(url);
			if (string.IsNullOrEmpty(www.error)) {
				T asset = FromDownload(www);
				if (asset != null) {
					entries[url] = asset;
					Touch(url);
				}
			}
			CompleteFinished();
		}

		private IEnumerator CompleteNextFrame()
		{
			yield return null;
			CompleteFinished();
		}

		private void CompleteFinished()
		{
			List<Batch> finished = running.FindAll(batch => !Array.Exists(batch.urls, url => url != null && loading.Contains(url)));
			foreach (Batch batch in finished)
				running.Remove(batch);
			foreach (Batch batch in finished) {
				if (batch.onComplete != null)
					batch.onComplete();
			}
		}

		private void Touch(string url)
		{
			leastRecentFirst.Remove(url);
			leastRecentFirst.Add(url);
		}

		private void Trim()
		{
			int i = 0;
			while (entries.Count > capacity && i < leastRecentFirst.Count) {
				string url = leastRecentFirst[i];
				if (running.Exists(batch => Array.IndexOf(batch.urls, url) >= 0)) {
					i++;
					continue;
				}
				leastRecentFirst.RemoveAt(i);
				entries.Remove(url);
			}
		}
	}
}
