// Stand-in for the namespace Lk, named in `using` lines only.
namespace Lk {
	internal static class NamespacePlaceholder {
	}
}
