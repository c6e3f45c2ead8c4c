// Stand-in for the namespaces Foundation.Tasks and Foundation.Parsers, named in `using` lines only.
namespace Foundation.Tasks {
	internal static class NamespacePlaceholder {
	}
}

namespace Foundation.Parsers {
	internal static class NamespacePlaceholder {
	}
}
