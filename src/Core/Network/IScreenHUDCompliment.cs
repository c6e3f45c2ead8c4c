namespace Fenremex.Core.Network
{
	/// <summary>
	/// What the overlay reports back to the HUD: its done state was reached, or the user chose
	/// Retry or Stop on the error panel.
	/// </summary>
	public interface IScreenHUDCompliment
	{
		void OnDone();
		void OnRetry();
		void OnAbort();
		void OnCancel();
	}
}
