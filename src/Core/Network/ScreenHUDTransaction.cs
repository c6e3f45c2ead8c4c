using System;
using System.Collections.Generic;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// An open HUD transaction; its abort actions run when the user stops the HUD's work.
	/// </summary>
	public class ScreenHUDTransaction
	{
		private readonly List<Action> abortActions = new List<Action>();

		public ScreenHUDTransaction(string id)
		{
			this.id = id;
		}

		public string id { get; private set; }

		public ScreenHUDTransaction OnAbort(Action onAbort)
		{
			abortActions.Add(onAbort);
			return this;
		}

		internal void Abort()
		{
			foreach (Action action in abortActions)
				action();
		}
	}
}
