using Fenremex.Core.i18n;
using Fenremex.Core.IOC;
using Fenremex.App.UI;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// The runner's pause screen. Showing it eases time and sound to a stop; its Continue button
	/// asks the proxy screen to hide it again, which eases both back to normal.
	/// </summary>
	public class ThreeWayQPauseScreenManager : MonoBehaviourV2
	{
		[Inject]
		private Babel babel;
		[InjectComponent("continue")]
		private ActionButton continueButton;

		private TimeAndAudioScaler timeScaler;

		protected override void AfterAwake()
		{
			continueButton.ApplyModel(new ButtonModel()
			{
				text = babel.GetText("Continue"),
				command = "cmd://3wayq/btnClickContinue"
			});
		}

		public void SetTimeScaler(TimeAndAudioScaler scaler)
		{
			timeScaler = scaler;
		}

		public void SetSelfStatus(bool status)
		{
			gameObject.SetActive(status);

			if (status)
			{
				timeScaler.SetTimeAndAudioScaleWithSmoothing(0f, 0f);
			}
			else
			{
				timeScaler.SetTimeAndAudioScaleWithSmoothing(1f, 1f);
			}
		}
	}
}
