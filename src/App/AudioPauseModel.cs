namespace Fenremex.App
{
	/// <summary>
	/// Payload of "cmd://music/pause". With willStartFromZero the clip restarts from the beginning
	/// when it plays again instead of resuming.
	/// </summary>
	public class AudioPauseModel
	{
		public string pausedClipName;
		public bool willStartFromZero;
	}
}
