/*
 * ScreenBuilder builds its tablet prefab for tablet, if one is set.
 */
namespace Fenremex.Core.IOC {

	public enum ScreenSize {
		phone,
		tablet
	}
}
