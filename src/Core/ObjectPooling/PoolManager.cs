namespace Fenremex.Core.ObjectPooling {

	/// <summary>
	/// A fixed ring of instances made up front. Resolve hands them out in turn, so an instance
	/// comes back only after size other resolves; the user calls Release when done with it.
	/// </summary>
	public class PoolManager<T> where T : IPoolableObject, new() {

		T[] items;
		int next;

		public PoolManager(int size) {
			items = new T[size];
			for (int i = 0; i < size; i++) {
				items[i] = new T();
			}
		}

		public T Resolve() {
			T item = items[next];
			next = (next + 1) % items.Length;
			return item;
		}
	}
}
