namespace Fenremex.Core.IOC {

	/// <summary>
	/// Defers resolving T until it is needed. Get resolves once and keeps the result; Create
	/// resolves again on every call, so a class that is not a singleton is built anew each time.
	/// </summary>
	public class Lazy<T> {
		private readonly ObjectGraph graph;
		private T value;
		private bool resolved;

		public Lazy(ObjectGraph graph) {
			this.graph = graph;
		}

		public T Get() {
			if (!resolved) {
				value = graph.Get<T>();
				resolved = true;
			}
			return value;
		}

		public T Create() {
			return graph.Get<T>();
		}
	}
}
