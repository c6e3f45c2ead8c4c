using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Marks a field, property or constructor parameter that the object graph fills, or the
	/// constructor the graph builds a class with. A name picks a named binding.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Parameter)]
	public class InjectAttribute : Attribute {
		public InjectAttribute() {
		}

		public InjectAttribute(string name) {
			Name = name;
		}

		public string Name { get; private set; }
	}
}
