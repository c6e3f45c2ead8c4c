using System;

namespace Fenremex.Core.Modelize {

	/// <summary>
	/// Marks a model class whose instances the modelizer caches by the value of idField, keeping
	/// at most cacheSize of them, so modelizing a known id updates the same instance.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ModelizeAttribute : Attribute {
		public ModelizeAttribute(string name, string idField, int cacheSize) {
			Name = name;
			IdField = idField;
			CacheSize = cacheSize;
		}

		public string Name { get; private set; }
		public string IdField { get; private set; }
		public int CacheSize { get; private set; }
	}
}
