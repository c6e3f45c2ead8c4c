namespace Fenremex.Core.IOC {

	/// <summary>
	/// Names of bindings taken by [Inject(name)].
	/// </summary>
	public static class InstanceId {
		public const string ImageCache20 = "ImageCache20";
		public const string AudioCache20 = "AudioCache20";
		public const string mainCanvas = "mainCanvas";
	}
}
