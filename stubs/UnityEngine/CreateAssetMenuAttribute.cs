// Stand-in for UnityEngine's CreateAssetMenuAttribute: an editor menu entry with no effect here.
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class CreateAssetMenuAttribute : Attribute {
		public string fileName { get; set; }
		public string menuName { get; set; }
		public int order { get; set; }
	}
}
