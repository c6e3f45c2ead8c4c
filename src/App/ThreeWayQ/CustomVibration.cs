using UnityEngine;

namespace Fenremex.App.ThreeWayQ
{
	/// <summary>
	/// Vibration for the runner's lose sequence. The engine's vibration has no duration, so the
	/// length asked for is not applied; devices without a vibrator ignore the call.
	/// </summary>
	public static class CustomVibration
	{
		public static void Vibrate(long milliseconds)
		{
			Handheld.Vibrate();
		}
	}
}
