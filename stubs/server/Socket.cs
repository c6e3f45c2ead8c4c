// Stand-in server: the websocket at /v1/node: welcome, channel subscriptions, frames from the client handed to the battles, messages pushed in the {ack, msg} envelope.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Fenremex.Server {

	public sealed class Socket {
		public Action<Connection> onConnect;
		public Action<Connection, string, string, JsonNode> onFrame;

		Store store;
		List<Connection> connections = new List<Connection>();

		public Socket(Store store) {
			this.store = store;
		}

		public List<Connection> Connections {
			get { lock (connections) return connections.ToList(); }
		}

		public async Task Accept(HttpListenerContext context) {
			WebSocket webSocket = (await context.AcceptWebSocketAsync(null)).WebSocket;
			string clientId = context.Request.QueryString["client_socket_id"] ?? context.Request.QueryString["device_id"];
			Connection connection = new Connection(webSocket, "http://" + (context.Request.Headers["Host"] ?? context.Request.Url.Authority), clientId);
			lock (connections) connections.Add(connection);
			connection.Send(new JsonObject { ["type"] = "WssWelcome" });
			lock (store) {
				if (onConnect != null) onConnect(connection);
			}
			try {
				await Receive(connection);
			} finally {
				lock (connections) connections.Remove(connection);
				connection.Close();
			}
		}

		async Task Receive(Connection connection) {
			byte[] buffer = new byte[8192];
			StringBuilder text = new StringBuilder();
			while (connection.webSocket.State == WebSocketState.Open) {
				WebSocketReceiveResult result;
				try {
					result = await connection.webSocket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
				} catch (Exception) {
					return;
				}
				if (result.MessageType == WebSocketMessageType.Close) return;
				text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
				if (!result.EndOfMessage) continue;
				string frame = text.ToString();
				text.Clear();
				Handle(connection, frame);
			}
		}

		void Handle(Connection connection, string frame) {
			JsonObject obj;
			try {
				obj = JsonNode.Parse(frame) as JsonObject;
			} catch (Exception) {
				return;
			}
			if (obj == null) return;
			string action = (string)obj["action"];
			string nodeId = obj["node_id"] == null ? null : obj["node_id"].ToString();
			lock (store) {
				if (action == "subscribe") {
					connection.channels.Add(nodeId);
				} else if (action == "unsubscribe") {
					connection.channels.Remove(nodeId);
				} else if (action != "ack" && onFrame != null) {
					onFrame(connection, action, nodeId, obj["msg"]);
				}
			}
		}

		public void Publish(string channel, JsonObject msg) {
			foreach (Connection connection in Connections.Where(c => c.channels.Contains(channel))) {
				connection.Send((JsonObject)msg.DeepClone());
			}
		}

		public void CloseAll() {
			foreach (Connection connection in Connections) connection.Close();
		}

		public sealed class Connection {
			public WebSocket webSocket;
			public string baseUrl;
			public string clientId;
			public HashSet<string> channels = new HashSet<string>();
			public string roomId;
			public string playerId;

			int ack;
			Channel<string> outbox = Channel.CreateUnbounded<string>();

			public Connection(WebSocket webSocket, string baseUrl, string clientId) {
				this.webSocket = webSocket;
				this.baseUrl = baseUrl;
				this.clientId = clientId;
				Task.Run(Pump);
			}

			public void Send(JsonObject msg) {
				Urls.MakeAbsolute(msg, baseUrl);
				JsonObject envelope = new JsonObject { ["ack"] = Interlocked.Increment(ref ack), ["msg"] = msg };
				outbox.Writer.TryWrite(envelope.ToJsonString());
			}

			public void Close() {
				outbox.Writer.TryComplete();
			}

			async Task Pump() {
				await foreach (string text in outbox.Reader.ReadAllAsync()) {
					if (webSocket.State != WebSocketState.Open) continue;
					try {
						await webSocket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);
					} catch (Exception) {
						return;
					}
				}
				if (webSocket.State == WebSocketState.Open) {
					try {
						await webSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "bye", CancellationToken.None);
					} catch (Exception) {
					}
				}
			}
		}
	}
}
