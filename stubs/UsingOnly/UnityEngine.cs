// Stand-in for the UnityEngine namespaces named in `using` lines only.
namespace UnityEngine.Assertions {
	internal static class NamespacePlaceholder {
	}
}
namespace UnityEngine.Video {
	internal static class NamespacePlaceholder {
	}
}
namespace UnityEngine.Animations {
	internal static class NamespacePlaceholder {
	}
}
namespace UnityEngine.Networking {
	internal static class NamespacePlaceholder {
	}
}
namespace UnityEngine.Scripting {
	internal static class NamespacePlaceholder {
	}
}
namespace UnityEngine.SocialPlatforms {
	internal static class NamespacePlaceholder {
	}
}
