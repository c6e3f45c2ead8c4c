// Stand-in server: starts GameServer on 127.0.0.1 (--port, default 8765) until the process is stopped.
using System;
using System.Threading;

namespace Fenremex.Server {

	public static class Program {

		public static void Main(string[] args) {
			int port = GameServer.DefaultPort;
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
			}
			GameServer server = new GameServer();
			server.Start(port);
			Console.WriteLine("Server stand-in listening on http://127.0.0.1:" + port + "/");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => {
				e.Cancel = true;
				stop.Set();
			};
			AppDomain.CurrentDomain.ProcessExit += (sender, e) => stop.Set();
			stop.WaitOne();
			server.Stop();
		}
	}
}
