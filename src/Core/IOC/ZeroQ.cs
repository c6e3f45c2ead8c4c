namespace Fenremex.Core.IOC {

	/// <summary>
	/// Lets code that imports only Fenremex.Core.IOC write [ZeroQ.Subscribe("topic")].
	/// </summary>
	public static class ZeroQ {

		public class SubscribeAttribute : Fenremex.Core.ZeroQ.SubscribeAttribute {
			public SubscribeAttribute(string evt) : base(evt) {
			}
		}
	}
}
