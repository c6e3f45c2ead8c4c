using UnityEngine;

using Fenremex.App.ThreeWayQ;
using Fenremex.Core.IOC;

namespace Fenremex.Start {

	/// <summary>
	/// Names what the lane switcher screen's prefab holds on its named children, beside
	/// ThreeWayQProxyScreen at its root: the proxy manager and the pause screen under
	/// PauseManagerParentGo. Placeholder builds those children from these fields; nothing reads them.
	/// </summary>
	public class LaneSwitcherScreenLayout : MonoBehaviour {
#pragma warning disable 169
		[InjectComponent("ProxyManager")]
		private ThreeWayQProxyScreenManager proxyManager;

		[InjectComponent("PauseManagerParentGo")]
		private ThreeWayQPauseScreenManager pauseScreen;
#pragma warning restore 169
	}
}
