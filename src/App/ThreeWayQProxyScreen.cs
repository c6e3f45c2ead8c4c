/*
 * Mission screen for the three-way runner that passes its lifecycle, model and game events to an
 * injected proxy manager and runs the pause screen. AfterAwake finds the pause manager under
 * PauseManagerParentGo and gives it the time scaler, which ApplyModel and the pause commands rely
 * on. The pause screen is hidden when a model is applied or continue is clicked, and shown by the
 * mission header's pause command. The finished and coin-collected commands, published by the
 * end-screen and player managers, are passed on to the proxy manager.
 */
using Fenremex.App.ThreeWayQ;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;

namespace Fenremex.App
{
	public class ThreeWayQProxyScreen : MonoBehaviourV2, IMissionScreen	{
		
		[InjectComponent("ProxyManager")]
		IThreeWayQProxyScreenManager proxyManager;

		public GameObject PauseManagerParentGo;

		public TimeAndAudioScaler timeScaler;

		ThreeWayQPauseScreenManager pauseManager;

		[Subscribe("cmd://3wayq/finished")]
		public void WhenGameFinished()
		{
			proxyManager.WhenGameFinished();
		}
		
		[Subscribe("cmd://3wayq/coin/collected")]
		public void WhenCoinCollected() {
			proxyManager.WhenCoinCollected();
		}

		protected override void AfterAwake()
		{
			base.AfterAwake();

			pauseManager = PauseManagerParentGo.GetComponentInChildren<ThreeWayQPauseScreenManager>();
			pauseManager.SetTimeScaler(this.timeScaler);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			proxyManager.OnEnableMe();
		}

		protected override void OnDisable()
		{
			// The proxy manager is notified before the base OnDisable runs, the reverse of the
			// order used in OnEnable.
			proxyManager.OnDisableMe();
			base.OnDisable();
		}
		
		public void ApplyModel(object model, MissionContext context)
		{
			proxyManager.ApplyModelMe(model, context);

			// Applying a model always starts with the pause screen hidden.
			pauseManager.SetSelfStatus(false);
		}

		[Subscribe("cmd://mission-header/pause")]
		public void OnPauseButtonClick()
		{
			pauseManager.SetSelfStatus(true);
		}

		[Subscribe("cmd://3wayq/btnClickContinue")]
		public void OnClickBtnContinue()
		{
			pauseManager.SetSelfStatus(false);
		}
	}
}
