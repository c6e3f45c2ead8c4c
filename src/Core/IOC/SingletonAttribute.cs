using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// On a class or a [Provides] method: the graph makes one instance and hands it to everyone.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
	public class SingletonAttribute : Attribute {
		public SingletonAttribute() {
		}

		public SingletonAttribute(string scope) {
			Scope = scope;
		}

		public string Scope { get; private set; }
	}
}
