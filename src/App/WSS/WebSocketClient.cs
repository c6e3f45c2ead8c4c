using System;
using System.Collections.Generic;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.i18n;
using SimpleJson;

namespace Fenremex.App.WSS
{
	/// <summary>
	/// The app's one socket to the node server, keyed by the device id as the room join is. It is
	/// open while the app and the battles want it (cmd://web-socket/foreground, app pause), keeps
	/// the channels subscribed across reconnects, and hands every incoming frame to the router,
	/// which publishes it on the main thread.
	/// </summary>
	public class WebSocketClient : MonoBehaviourV2, IWelcome
	{
		[Inject]
		IConfiguration config;

		[Inject]
		ILocaleConfiguration localeConfig;

		[Inject]
		WebSocketRouter router;

		volatile ClientWebSocket websocket;
		Task sending = Task.CompletedTask;
		bool foreground = true;
		volatile bool opened;
		volatile bool closed;
		List<WebSocketAction> subscriptions = new List<WebSocketAction>();

		protected override void AfterAwake()
		{
			router.Init(this);
			Connect();
		}

		void IWelcome.GotWelcome()
		{
			bus.Publish(SignalsWebSocket.cmd_WebSocket_Got_Welcome);
		}

		void IWelcome.GotUnauthorized()
		{
			logger.Warning("The socket server refused this client");
		}

		[Subscribe(SignalsWebSocket.cmd_WebSocket_State_Changed)]
		public void WhenForegroundChanged(bool foreground)
		{
			this.foreground = foreground;
			if (foreground) {
				Connect();
			} else {
				Close();
			}
		}

		/// <summary>
		/// Frames go out one after another, as the socket takes one send at a time.
		/// </summary>
		[Subscribe(SignalsWebSocket.cmd_Send)]
		public void Send(string frame)
		{
			ClientWebSocket socket = websocket;
			if (socket == null || socket.State != WebSocketState.Open) {
				logger.Debug("Socket not open, dropping {0}", frame);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(frame);
			sending = sending.ContinueWith(t => socket.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None)).Unwrap();
		}

		[Subscribe(SignalsWebSocket.cmd_Subscribe)]
		public void Subscribe(WebSocketAction action)
		{
			subscriptions.RemoveAll(s => s.node_id == action.node_id);
			subscriptions.Add(action);
			Send(Frame(action.sub, action.node_id));
		}

		[Subscribe(SignalsWebSocket.cmd_Unsubscribe)]
		public void Unsubscribe(WebSocketAction action)
		{
			subscriptions.RemoveAll(s => s.node_id == action.node_id);
			Send(Frame(action.unsub, action.node_id));
		}

		void OnApplicationPause(bool pause)
		{
			if (pause) {
				Close();
			} else if (foreground) {
				Connect();
			}
		}

		void Update()
		{
			if (closed) {
				closed = false;
				websocket = null;
				router.OnDisconnect();
			}
			if (opened) {
				opened = false;
				foreach (WebSocketAction action in subscriptions) {
					Send(Frame(action.sub, action.node_id));
				}
			}
			router.Update();
		}

		void OnDestroy()
		{
			Close();
		}

		void Connect()
		{
			if (websocket != null) {
				return;
			}
			ClientWebSocket connecting = new ClientWebSocket();
			websocket = connecting;
			Uri uri = new Uri(localeConfig.URL_WSS + "?client_socket_id=" + Uri.EscapeDataString(config.DeviceId_b64));
			Task.Run(() => Receive(connecting, uri));
		}

		/// <summary>
		/// Runs on the socket's thread until the connection ends; a socket this client closed
		/// itself is no longer current, and its frames and end are dropped.
		/// </summary>
		async Task Receive(ClientWebSocket socket, Uri uri)
		{
			byte[] buffer = new byte[8192];
			MemoryStream frame = new MemoryStream();
			try {
				await socket.ConnectAsync(uri, CancellationToken.None);
				opened = socket == websocket;
				while (socket.State == WebSocketState.Open) {
					WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
					if (result.MessageType == WebSocketMessageType.Close) {
						break;
					}
					frame.Write(buffer, 0, result.Count);
					if (!result.EndOfMessage) {
						continue;
					}
					if (socket == websocket) {
						router.OnMessage(Encoding.UTF8.GetString(frame.ToArray()));
					}
					frame.SetLength(0);
				}
			} catch (Exception e) {
				logger.Debug("Socket ended: {0}", e.Message);
			}
			if (socket == websocket) {
				closed = true;
			}
		}

		void Close()
		{
			if (websocket == null) {
				return;
			}
			ClientWebSocket closing = websocket;
			websocket = null;
			if (closing.State == WebSocketState.Open) {
				sending = sending.ContinueWith(t => closing.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None)).Unwrap();
			}
			router.OnDisconnect();
		}

		static string Frame(string action, string nodeId)
		{
			return new JsonObject { { "action", action }, { "node_id", nodeId }, { "msg", new JsonObject() } }.ToString();
		}
	}
}
