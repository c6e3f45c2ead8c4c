// Stand-in for the namespace UnityEngine.UI.Extensions, named in a `using` line only.
namespace UnityEngine.UI.Extensions {
	internal static class NamespacePlaceholder {
	}
}
