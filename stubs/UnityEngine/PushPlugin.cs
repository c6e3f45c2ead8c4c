// Part of the engine stand-in: the phone's push plug-in. Registering gives the device's token (kept under the run folder, as a phone keeps it); the plug-in hands the token and every push that reaches the device to the app as the native side does, with UnitySendMessage to the object named NativeMessageListener on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJson;

namespace UnityEngine {
	internal class PushPlugin : MonoBehaviour {
		private const string Receiver = "NativeMessageListener";

		private static PushPlugin running;
		private readonly Queue<KeyValuePair<string, string>> messages = new Queue<KeyValuePair<string, string>>();

		/// <summary>The device's token while it is registered, else null.</summary>
		public static string Token {
			get { return File.Exists(TokenFile) ? File.ReadAllText(TokenFile) : null; }
		}

		public static void Register() {
			if (Token == null) File.WriteAllText(TokenFile, "device-" + Guid.NewGuid().ToString("N"));
			Send("RegisteredRemoteNotifications", new JsonObject { { "token", Token } });
		}

		public static void Unregister() {
			File.Delete(TokenFile);
		}

		public static void Send(string method, JsonObject payload) {
			JsonObject message = new JsonObject {
				{ "message_token", Guid.NewGuid().ToString("N") },
				{ "message_payload", payload }
			};
			if (running == null) running = new GameObject("PushPlugin").AddComponent<PushPlugin>();
			running.messages.Enqueue(new KeyValuePair<string, string>(method, SimpleJSON.SerializeObject(message)));
		}

		void Update() {
			while (messages.Count > 0) {
				KeyValuePair<string, string> message = messages.Dequeue();
				GameObject receiver = GameObject.Find(Receiver);
				if (receiver == null) {
					Debug.Log("SendMessage: object " + Receiver + " not found!");
					continue;
				}
				foreach (MonoBehaviour behaviour in receiver.GetComponents<MonoBehaviour>()) {
					Messages.Send(behaviour, message.Key, message.Value);
				}
			}
		}

		private static string TokenFile {
			get { return Path.Combine(Application.RunFolder, "push-token"); }
		}
	}
}
