using System;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Thrown when the object graph cannot supply what is asked for.
	/// </summary>
	public class IOCException : Exception {
		public IOCException(string message) : base(message) {
		}
	}
}
