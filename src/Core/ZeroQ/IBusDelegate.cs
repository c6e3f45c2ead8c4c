namespace Fenremex.Core.ZeroQ {

	/// <summary>
	/// Carries out the bus's delayed calls later, at the end of the frame.
	/// </summary>
	public interface IBusDelegate {
		void DelayedPublish(string command, object source);
		void DelayedRegister(object target);
	}
}
