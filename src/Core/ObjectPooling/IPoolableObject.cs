namespace Fenremex.Core.ObjectPooling {

	public interface IPoolableObject {

		/// <summary>
		/// Resets every field, so the instance can be handed out again without old data.
		/// </summary>
		void Release();
	}
}
