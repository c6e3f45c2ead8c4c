using System.Collections.Generic;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// An action the server offers in a response: where to POST and the form fields to send.
	/// </summary>
	public class ApiAction
	{
		public string href;
		public Dictionary<string, string> parameters;
	}
}
