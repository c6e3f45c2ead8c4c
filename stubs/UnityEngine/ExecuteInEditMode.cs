// Stand-in for UnityEngine's ExecuteInEditMode: has no effect outside the editor.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {
	}
}
