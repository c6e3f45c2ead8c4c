namespace Fenremex.TheApp {

	/// <summary>
	/// A state of AppWorkflowManager. It has no members: a state acts through its [Subscribe]
	/// methods while it is the one registered on the bus.
	/// </summary>
	public interface IAppState {
	}
}
