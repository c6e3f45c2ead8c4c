using System;
using System.Collections.Generic;
using SimpleJson;

namespace Fenremex.Core.Network
{
	/// <summary>
	/// Keeps the open transactions (network work; taps are blocked and the spinner shows while any
	/// is open) and transitions (animations; the overlay stays up while any runs), and drives the
	/// overlay through IScreenHUD_UI. Ids are plain strings; opening an id that is already open
	/// does nothing, and ending an id that is not open is ignored.
	/// </summary>
	public class ScreenHUD : IScreenHUDCompliment
	{
		private IScreenHUD_UI ui;
		private readonly List<ScreenHUDTransaction> transactions = new List<ScreenHUDTransaction>();
		private readonly List<string> transitions = new List<string>();
		private readonly List<Action> whenIdle = new List<Action>();
		private readonly List<Action> retries = new List<Action>();
		private bool backgroundMode;

		public void InitUI(IScreenHUD_UI ui)
		{
			this.ui = ui;
			ui.Init(this);
		}

		public bool isInTransition {
			get { return transitions.Count > 0; }
		}

		/// <summary>
		/// In background mode the overlay shows no spinner and does not block for transactions.
		/// </summary>
		public bool isInBackgroundMode {
			get { return backgroundMode; }
			set {
				backgroundMode = value;
				if (ui != null)
					ui.SetIsInBackgroundMode(value);
			}
		}

		public ScreenHUDTransaction BeginTransaction(string id)
		{
			ScreenHUDTransaction transaction = transactions.Find(t => t.id == id);
			if (transaction != null)
				return transaction;

			transaction = new ScreenHUDTransaction(id);
			transactions.Add(transaction);
			if (transactions.Count == 1 && ui != null) {
				ui.SetIsInTransaction(true);
				ui.ChangeToProgress();
			}
			return transaction;
		}

		public void EndTransaction()
		{
			EndTransaction(string.Empty);
		}

		public void EndTransaction(params string[] ids)
		{
			int removed = 0;
			foreach (string id in ids)
				removed += transactions.RemoveAll(t => t.id == id);

			if (removed > 0 && transactions.Count == 0 && ui != null) {
				ui.SetIsInTransaction(false);
				ui.ChangeToDone();
			}
			RunWhenIdle();
		}

		/// <summary>
		/// Ends the transaction; onDone runs once no transaction is open any more, which is right
		/// away when this was the last one.
		/// </summary>
		public void EndTransaction(Action onDone, string id)
		{
			whenIdle.Add(onDone);
			EndTransaction(id);
		}

		public void BeginTransition(string id)
		{
			if (transitions.Contains(id))
				return;

			transitions.Add(id);
			if (transitions.Count == 1 && ui != null) {
				ui.SetIsInTransition(true);
				ui.StartTransition();
			}
		}

		/// <summary>
		/// ids is one id or several separated by commas.
		/// </summary>
		public void EndTransition(string ids)
		{
			int removed = 0;
			foreach (string id in ids.Split(','))
				removed += transitions.RemoveAll(t => t == id.Trim());

			if (removed > 0 && transitions.Count == 0 && ui != null) {
				ui.SetIsInTransition(false);
				ui.EndTransition();
			}
		}

		public void SetIsFirstEnabled(bool enabled)
		{
			if (ui != null)
				ui.SetIsFirstEnabled(enabled);
		}

		public void SetIsSecondEnabled(bool enabled)
		{
			if (ui != null)
				ui.SetIsSecondEnabled(enabled);
		}

		/// <summary>
		/// Shows the error panel with a message; its two buttons publish the given commands.
		/// </summary>
		public void ShowError(string message, string firstCommand, string secondCommand)
		{
			if (ui != null)
				ui.ShowError(message, firstCommand, secondCommand);
		}

		/// <summary>
		/// Shows a failed request on the error panel; Retry sends it again, Stop aborts every open
		/// transaction.
		/// </summary>
		public void ShowRequestError(int code, JsonObject body, Action retry)
		{
			retries.Add(retry);
			if (ui != null)
				ui.ChangeToErrored(code, body);
		}

		/// <summary>
		/// Drops every open transaction, its abort actions and the actions waiting for the HUD to
		/// be idle, without running them.
		/// </summary>
		public void TerminateAll()
		{
			bool wasOpen = transactions.Count > 0;
			transactions.Clear();
			whenIdle.Clear();
			retries.Clear();
			if (wasOpen && ui != null) {
				ui.SetIsInTransaction(false);
				ui.ChangeToDone();
			}
		}

		private void RunWhenIdle()
		{
			while (transactions.Count == 0 && whenIdle.Count > 0) {
				Action action = whenIdle[0];
				whenIdle.RemoveAt(0);
				action();
			}
		}

		void IScreenHUDCompliment.OnDone()
		{
			RunWhenIdle();
		}

		void IScreenHUDCompliment.OnRetry()
		{
			List<Action> toRetry = new List<Action>(retries);
			retries.Clear();
			foreach (Action retry in toRetry)
				retry();
		}

		/// <summary>
		/// Stop on the error panel: every open transaction ends and runs its abort actions; the
		/// actions waiting for the HUD to be idle are dropped.
		/// </summary>
		void IScreenHUDCompliment.OnAbort()
		{
			List<ScreenHUDTransaction> aborted = new List<ScreenHUDTransaction>(transactions);
			transactions.Clear();
			whenIdle.Clear();
			retries.Clear();
			if (ui != null)
				ui.SetIsInTransaction(false);
			foreach (ScreenHUDTransaction transaction in aborted)
				transaction.Abort();
		}

		void IScreenHUDCompliment.OnCancel()
		{
			((IScreenHUDCompliment)this).OnAbort();
		}
	}
}
