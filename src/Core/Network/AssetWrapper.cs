using System.Collections;
using UnityEngine;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// One download of a url outside the API services: Load starts it at once, and the returned
	/// enumerator can be yielded to wait for it.
	/// </summary>
	public abstract class AssetWrapper
	{
		private string url;
		private bool loaded;
		protected WWWForm form;

		/// <summary>
		/// Sent with every request of this namespace.
		/// </summary>
		public static string UserAgent {
			get { return string.Format("Fenremex; OS: {0}; Device: {1}", SystemInfo.operatingSystem, SystemInfo.deviceModel); }
		}

		/// <summary>
		/// The HTTP status of the answer; 0 until one arrived.
		/// </summary>
		public long ResponseCode { get; private set; }

		public void Init(string url)
		{
			this.url = url;
		}

		/// <summary>
		/// True once an answer arrived, whatever its status.
		/// </summary>
		public bool IsReady()
		{
			return loaded && ResponseCode != 0;
		}

		public IEnumerator Load()
		{
			loaded = false;
			CoroutineRunner.Run(Fetch());
			return WaitUntilLoaded();
		}

		protected abstract void Read(WWW www);

		protected virtual void OnLoaded()
		{
		}

		private IEnumerator Fetch()
		{
			WWW www = WebRequests.Send(url, form, null);
			yield return www;

			ResponseCode = WebRequests.StatusCode(www);
			Read(www);
			loaded = true;
			OnLoaded();
		}

		private IEnumerator WaitUntilLoaded()
		{
			while (!loaded)
				yield return null;
		}
	}
}
