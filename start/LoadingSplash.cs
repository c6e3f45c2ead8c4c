using System.Collections;
using UnityEngine;

using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;

namespace Fenremex.Start {

	/// <summary>
	/// Stands in for the loading splash's animation: when it starts playing, it publishes the
	/// events its animation clip would, "almost-exit" near the end and "exit" at the end.
	/// </summary>
	public class LoadingSplash : MonoBehaviour {
		public int framesToAlmostExit = 30;
		public int framesToExit = 10;

		IEnumerator Start() {
			Bus bus = ObjectGraph.main.Get<Bus>();
			for (int i = 0; i < framesToAlmostExit; i++) yield return null;
			bus.Publish("cmd://loading-splash/almost-exit");
			for (int i = 0; i < framesToExit; i++) yield return null;
			bus.Publish("cmd://loading-splash/exit");
		}
	}
}
