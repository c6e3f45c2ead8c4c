using System;

namespace Fenremex.App.WSS
{
	/// <summary>
	/// Pairs a socket message type's bus command with the model type its payload is read into.
	/// </summary>
	public class WebSocketMessageTuple
	{
		public readonly string command;
		public readonly Type modelType;

		public WebSocketMessageTuple(string command, Type modelType)
		{
			this.command = command;
			this.modelType = modelType;
		}
	}
}
