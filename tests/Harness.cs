using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Fenremex.App.Login;
using Fenremex.App.Settings;
using Fenremex.App.StudentHome;

using Fenremex.Core.IOC;
using Fenremex.Core.Network;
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

		/// <summary>
		/// Signs a child in through the login screen once the first launch's splash is gone, and
		/// waits for the student home.
		/// </summary>
		public void SignIn(string username, string password) {
			NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
			RunUntil(() => navStack.Count > 0 && navStack.Peek(0).Resolve<SettingsScreen>() != null && GameObject.Find("LoadingSplash(Clone)") == null);
			LoginScreen screen = GameObject.Find("LoginWorkflow(Clone)").GetComponent<LoginWorkflow>().loginScreen.Build().Resolve<LoginScreen>();
			screen.transform.Find("UserName").GetComponent<InputField>().text = username;
			screen.transform.Find("Password").GetComponent<InputField>().text = password;
			Bus.Publish("cmd://user/login");
			RunUntil(() => navStack.Count == 1 && navStack.Peek(0).Resolve<StudentHomeScreen>() != null && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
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
