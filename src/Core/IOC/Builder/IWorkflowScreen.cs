namespace Fenremex.Core.IOC.Builder {

	/// <summary>
	/// A screen that takes part in back navigation: it names the trigger that animates it out
	/// and is told when it is left.
	/// </summary>
	public interface IWorkflowScreen {
		string GetPreferredTransition();
		void WhenBack();
	}
}
