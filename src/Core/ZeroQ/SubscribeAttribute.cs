using System;

namespace Fenremex.Core.ZeroQ {

	/// <summary>
	/// Marks a method, with no parameter or one for the payload, that the bus calls when Event
	/// is published to an object registered on it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class SubscribeAttribute : Attribute {
		public SubscribeAttribute() {
		}

		public SubscribeAttribute(string evt) {
			Event = evt;
		}

		public string Event { get; set; }
	}
}
