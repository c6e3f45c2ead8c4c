// Stand-in for UnityEngine's HideInInspector: a field kept but not shown in the inspector.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute {
	}
}
