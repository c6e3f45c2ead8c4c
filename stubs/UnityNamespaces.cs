// Stand-in: UnityEngine namespaces that src/ imports but takes nothing from.
namespace UnityEngine.Assertions { }
namespace UnityEngine.Video { }
namespace UnityEngine.Animations { }
namespace UnityEngine.Networking { }
namespace UnityEngine.Scripting { }
namespace UnityEngine.SocialPlatforms { }
