using System;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Urls to download together; onComplete runs once when none of them is loading any more,
	/// whether each one succeeded or not.
	/// </summary>
	public class Batch
	{
		internal readonly string[] urls;
		internal readonly Action onComplete;

		public Batch(string[] urls, Action onComplete)
		{
			this.urls = urls;
			this.onComplete = onComplete;
		}
	}
}
