namespace Fenremex.Core.Data {

	/// <summary>
	/// Named by an alias only; nothing is read through it.
	/// </summary>
	public static class SimplePrefs {
	}
}
