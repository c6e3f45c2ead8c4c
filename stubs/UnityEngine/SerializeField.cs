// Stand-in for UnityEngine's SerializeField: a non-public field that the inspector (and Instantiate) keeps.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
