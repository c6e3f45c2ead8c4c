using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Fenremex.App.Landing;
using Fenremex.App.Login;
using Fenremex.App.Settings;
using Fenremex.App.StudentHome;
using Fenremex.App.UI;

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
		/// Confirms the device's country when the first launch asks for it, presses Login on the
		/// landing page and submits the name and password on the login screen.
		/// </summary>
		public void LogIn(string username, string password) {
			ScreenHUD hud = ObjectGraph.main.Get<ScreenHUD>();
			RunUntil(() => (Top<SettingsScreen>() != null || Top<LandingScreen>() != null) && GameObject.Find("LoadingSplash(Clone)") == null && !hud.isInTransition);
			if (Top<SettingsScreen>() != null) {
				Press(Top<SettingsScreen>(), "okButton");
				RunUntil(() => Top<LandingScreen>() != null && !hud.isInTransition);
			}
			Press(Top<LandingScreen>(), "loginButton");
			RunUntil(() => Top<LoginScreen>() != null && !hud.isInTransition);
			Submit(username, password);
		}

		/// <summary>
		/// Fills in the login screen on top and presses its button.
		/// </summary>
		public void Submit(string username, string password) {
			Transform screen = Top<LoginScreen>().transform;
			screen.Find("UserName").GetComponent<InputField>().text = username;
			screen.Find("Password").GetComponent<InputField>().text = password;
			Press(screen, "LoginButton");
		}

		/// <summary>
		/// Logs a child in and waits for the student home.
		/// </summary>
		public void SignIn(string username, string password) {
			LogIn(username, password);
			RunUntil(() => Top<StudentHomeScreen>() != null && ObjectGraph.main.Get<NavigationStackV2>().Count == 1 && !ObjectGraph.main.Get<ScreenHUD>().isInTransition);
		}

		internal static T Top<T>() where T : Component {
			NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
			return navStack.Count > 0 ? navStack.Peek(0).Resolve<T>() : null;
		}

		private static void Press(Component screen, string button) {
			screen.transform.Find(button).GetComponent<ActionButton>().WhenClicked();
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
