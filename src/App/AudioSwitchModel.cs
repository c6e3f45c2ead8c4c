namespace Fenremex.App
{
	/// <summary>
	/// Payload of "cmd://music/switch": fades from the current clip to the next over time seconds.
	/// </summary>
	public class AudioSwitchModel
	{
		public string currentClipName;
		public string nextClipName;
		public float time;
	}
}
