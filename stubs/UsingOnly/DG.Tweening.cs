// Stand-in for the namespace DG.Tweening, named in a `using` line only.
namespace DG.Tweening {
	internal static class NamespacePlaceholder {
	}
}
