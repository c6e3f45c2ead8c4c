// Stand-in for the game's server: HTTP and the live-battle websocket on 127.0.0.1, answered from the data in Store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Fenremex.Server {

	public sealed class GameServer {
		public const int DefaultPort = 8765;

		public Store Store { get; private set; }
		public int Port { get; private set; }

		HttpListener listener;
		Socket socket;
		List<Route> routes = new List<Route>();

		public GameServer() : this(Path.Combine(AppContext.BaseDirectory, "data")) {
		}

		public GameServer(string dataDirectory) {
			Store = new Store(dataDirectory);
			socket = new Socket(Store);
			Auth.Register(this);
			Content.Register(this);
			Missions.Register(this);
			Shop.Register(this);
			Parent.Register(this);
			Battles.Register(this, socket);
			TestData.Register(this, dataDirectory);
		}

		public void Map(string method, string pattern, Access access, Action<Call> handler) {
			routes.Add(new Route {
				method = method,
				pattern = new Regex("^" + pattern + "$"),
				access = access,
				handler = handler
			});
		}

		public void Start(int port) {
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(AcceptLoop);
		}

		public void Stop() {
			if (listener == null) return;
			socket.CloseAll();
			listener.Close();
			listener = null;
		}

		async Task AcceptLoop() {
			HttpListener current = listener;
			while (current != null && current.IsListening) {
				HttpListenerContext context;
				try {
					context = await current.GetContextAsync();
				} catch (Exception) {
					return;
				}
				_ = Task.Run(() => Handle(context));
			}
		}

		async Task Handle(HttpListenerContext context) {
			try {
				string path = context.Request.Url.AbsolutePath;
				if (context.Request.IsWebSocketRequest && path.StartsWith("/v1/node")) {
					await socket.Accept(context);
					return;
				}
				if (context.Request.HttpMethod == "GET" && path.StartsWith("/img/")) {
					Reply(context, 200, "image/png", Png.Make(path));
					return;
				}
				Call call = new Call(context, Store);
				Dispatch(call);
				Urls.MakeAbsolute(call.Body, call.BaseUrl);
				Reply(context, call.Status, "application/json", Encoding.UTF8.GetBytes(call.Body.ToJsonString()));
			} catch (Exception e) {
				Console.Error.WriteLine(e);
				try {
					JsonObject body = new JsonObject { ["error"] = new JsonObject { ["type"] = "ServerError", ["message"] = e.Message } };
					Reply(context, 500, "application/json", Encoding.UTF8.GetBytes(body.ToJsonString()));
				} catch (Exception) {
				}
			}
		}

		void Dispatch(Call call) {
			bool pathKnown = false;
			foreach (Route route in routes) {
				Match match = route.pattern.Match(call.Path);
				if (!match.Success) continue;
				pathKnown = true;
				if (route.method != call.Method) continue;
				call.Match = match;
				try {
					lock (Store) {
						call.CheckAccess(route.access);
						route.handler(call);
					}
				} catch (Refusal refusal) {
					call.Status = refusal.status;
					call.Body = refusal.body;
				}
				return;
			}
			call.Status = pathKnown ? 405 : 404;
			call.Body = Refusal.ErrorBody(pathKnown ? "MethodNotAllowed" : "NotFound", call.Method + " " + call.Path);
		}

		static void Reply(HttpListenerContext context, int status, string contentType, byte[] bytes) {
			context.Response.StatusCode = status;
			context.Response.ContentType = contentType;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		class Route {
			public string method;
			public Regex pattern;
			public Access access;
			public Action<Call> handler;
		}
	}

	public enum Access {
		Open,
		Client,
		User,
		UserEvenClosed
	}
}
