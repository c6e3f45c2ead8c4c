// Stand-in for the namespace SimpleJson.Lazy, named in a `using` line only.
namespace SimpleJson.Lazy {
	internal static class NamespacePlaceholder {
	}
}
