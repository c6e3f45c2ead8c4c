using System;
using System.Threading;
using UnityEngine;

namespace Fenremex.Start {

	/// <summary>
	/// Starts the app as the engine would: builds the scene, then runs frames at 60 per second
	/// until the app quits, or for the number of frames given with --frames. With --scene ux_Name
	/// it builds that one of the maker's component scenes instead.
	/// </summary>
	public static class Program {
		public static int Main(string[] args) {
			int frames = -1;
			string scene = null;
			for (int i = 0; i + 1 < args.Length; i++) {
				if (args[i] == "--frames") frames = int.Parse(args[i + 1]);
				if (args[i] == "--scene") scene = args[i + 1];
			}

			if (scene != null) ComponentScene.Build(scene);
			else TheScene.Build();
			for (int frame = 0; frame != frames && !Application.QuitRequested; frame++) {
				FrameLoop.Step();
				Thread.Sleep((int)(FrameLoop.FrameTime * 1000));
			}
			return 0;
		}
	}
}
