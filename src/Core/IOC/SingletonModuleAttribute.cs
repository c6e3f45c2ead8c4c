using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Marks a class whose single instance is registered in the object graph as a module, so
	/// that its [Provides] methods become bindings.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SingletonModuleAttribute : Attribute {
	}
}
