using UnityEngine;

using Fenremex.Core.IOC;

namespace Fenremex.Start {

	/// <summary>
	/// Names what the mission header prefab holds: the close and the pause button each sit in a
	/// frame of their own, which the header shows and hides in turn around the lane chooser.
	/// </summary>
	public class MissionHeaderLayout : MonoBehaviour {
#pragma warning disable 169
		[InjectComponent("closeFrame")]
		private RectTransform closeFrame;

		[InjectComponent("pauseFrame")]
		private RectTransform pauseFrame;
#pragma warning restore 169

		void Awake() {
			transform.Find("closeButton").SetParent(transform.Find("closeFrame"), false);
			transform.Find("pauseButton").SetParent(transform.Find("pauseFrame"), false);
		}
	}
}
