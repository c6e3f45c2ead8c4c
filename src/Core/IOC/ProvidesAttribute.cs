using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Marks a method of a registered module whose return value is bound in the object graph to
	/// the method's return type, and to Name when it is given.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class ProvidesAttribute : Attribute {
		public string Name { get; set; }
	}
}
