namespace Fenremex.Core.IOC {

	/// <summary>
	/// Tells screen builders whether to build the phone or the tablet prefab.
	/// </summary>
	public interface IScreenPrefabChooser {
		ScreenSize WhichOne { get; }
	}
}
