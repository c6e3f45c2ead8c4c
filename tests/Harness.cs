using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Server;
using Fenremex.Start;
using Fenremex.TheApp;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenremex.Tests {

	/// <summary>
	/// One run of the app as the start program makes it, against its own server stand-in on a
	/// free port and in a run folder of its own.
	/// </summary>
	public sealed class Harness : IDisposable {
		public readonly GameServer Server = new GameServer();
		public readonly string RunFolder = Path.Combine(Path.GetTempPath(), "fenremex-" + Guid.NewGuid().ToString("N"));
		public BootstrapTheApp App;

		public Harness() {
			int port = FreePort();
			Server.Start(port);
			Environment.SetEnvironmentVariable("FENREMEX_SERVER", "http://127.0.0.1:" + port);
			Application.SetRunFolder(RunFolder);
			FrameLoop.Reset();
		}

		public Bus Bus {
			get { return ObjectGraph.main.Get<Bus>(); }
		}

		public Harness Boot() {
			App = TheScene.Build();
			return this;
		}

		/// <summary>
		/// Runs frames until done holds, giving the server real time to answer.
		/// </summary>
		public void RunUntil(Func<bool> done, int seconds = 20) {
			Stopwatch clock = Stopwatch.StartNew();
			while (!done()) {
				Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out; engine exceptions: " + string.Join("\n", FrameLoop.Exceptions));
				FrameLoop.Step();
				Thread.Sleep(1);
			}
		}

		public void Dispose() {
			FrameLoop.Reset();
			Server.Stop();
			Directory.Delete(RunFolder, true);
		}

		private static int FreePort() {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}
	}
}
