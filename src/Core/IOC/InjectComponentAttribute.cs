using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Marks a field of a component that takes the component of the field's type found on the
	/// descendant GameObject of that name (or the GameObject or Transform itself).
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class InjectComponentAttribute : Attribute {
		public InjectComponentAttribute(string name) {
			Name = name;
		}

		public string Name { get; private set; }
	}
}
