// Stand-in for UnityEngine's WWW: a real HTTP request (GET, or POST when there is data) run in the background and polled through isDone; file:// and Android's jar:file://...!/assets/ read local files (the latter from Application.streamingAssetsPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW : CustomYieldInstruction, IDisposable {
		private static readonly HttpClient client = new HttpClient();
		private static readonly List<Task> inFlight = new List<Task>();

		private readonly string requestUrl;
		private readonly Task task;
		private byte[] body = new byte[0];
		private string errorText;
		private readonly Dictionary<string, string> receivedHeaders = new Dictionary<string, string>();
		private Texture2D decoded;

		public WWW(string url) : this(url, null, null) {
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) {
		}

		public WWW(string url, byte[] postData) : this(url, postData, null) {
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			requestUrl = url;
			task = Task.Run(() => Fetch(url, postData, headers));
			lock (inFlight) inFlight.Add(task);
		}

		/// <summary>
		/// The version is ignored and nothing is cached here, unlike Unity, which keeps a
		/// downloaded asset bundle per version and reuses it.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) {
			return new WWW(url);
		}

		public string url {
			get { return requestUrl; }
		}

		public bool isDone {
			get { return task.IsCompleted; }
		}

		public override bool keepWaiting {
			get { return !isDone; }
		}

		public string error {
			get { return isDone ? errorText : null; }
		}

		public byte[] bytes {
			get { return isDone ? body : new byte[0]; }
		}

		public string text {
			get {
				if (!isDone) return "";
				string result = Encoding.UTF8.GetString(body);
				return result.Length > 0 && result[0] == '\uFEFF' ? result.Substring(1) : result;
			}
		}

		public Dictionary<string, string> responseHeaders {
			get { return isDone ? receivedHeaders : new Dictionary<string, string>(); }
		}

		public Texture2D texture {
			get {
				if (!isDone) return null;
				// The texture is decoded once and the same one is returned on every read, unlike
				// Unity, which allocates a new Texture2D for each read.
				if (decoded == null) {
					decoded = new Texture2D(8, 8);
					decoded.LoadImage(body);
				}
				return decoded;
			}
		}

		public AudioClip audioClip {
			get { return isDone ? new AudioClip(requestUrl, 1f) : null; }
		}

		public AssetBundle assetBundle {
			// This stub always gives null, unlike Unity, which loads the downloaded data as an
			// asset bundle.
			get { return null; }
		}

		/// <summary>
		/// This does nothing here, unlike Unity, where disposing aborts a request that is still
		/// running and frees its data.
		/// </summary>
		public void Dispose() {
		}

		/// <summary>Waits up to that long for one request in flight to finish, so that frames run by the loop leave the network time to answer.</summary>
		internal static void AwaitInFlight(int milliseconds) {
			Task[] pending;
			lock (inFlight) {
				inFlight.RemoveAll(t => t.IsCompleted);
				pending = inFlight.ToArray();
			}
			if (pending.Length > 0) Task.WaitAny(pending, milliseconds);
		}

		private async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers) {
			try {
				string local = LocalPath(address);
				if (local != null) {
					if (File.Exists(local)) {
						body = File.ReadAllBytes(local);
					} else {
						errorText = "Couldn't open file " + local;
					}
					return;
				}
				using (HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address)) {
					string contentType = "application/x-www-form-urlencoded";
					if (headers != null) {
						foreach (KeyValuePair<string, string> header in headers) {
							if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) {
								contentType = header.Value;
							} else {
								request.Headers.TryAddWithoutValidation(header.Key, header.Value);
							}
						}
					}
					if (postData != null) {
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					using (HttpResponseMessage response = await client.SendAsync(request)) {
						body = await response.Content.ReadAsByteArrayAsync();
						int code = (int)response.StatusCode;
						receivedHeaders["STATUS"] = "HTTP/" + response.Version + " " + code + " " + response.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers) {
							receivedHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
						}
						foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers) {
							receivedHeaders[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
						}
						if (!response.IsSuccessStatusCode) errorText = code + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				errorText = e.GetBaseException().Message;
			}
		}

		private static string LocalPath(string address) {
			const string androidAssets = "!/assets/";
			if (address.StartsWith("jar:file://", StringComparison.Ordinal)) {
				int assets = address.IndexOf(androidAssets, StringComparison.Ordinal);
				if (assets >= 0) return Path.Combine(Application.streamingAssetsPath, address.Substring(assets + androidAssets.Length));
				return address.Substring("jar:file://".Length);
			}
			if (address.StartsWith("file://", StringComparison.Ordinal)) return new Uri(address).LocalPath;
			return null;
		}
	}
}
