// Stand-in for UnityEngine's DisallowMultipleComponent: an editor rule with no effect here.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class DisallowMultipleComponent : Attribute {
	}
}
