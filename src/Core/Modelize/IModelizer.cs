using SimpleJson;

namespace Fenremex.Core.Modelize {

	/// <summary>
	/// Turns parsed JSON into model objects.
	/// </summary>
	public interface IModelizer {
		T Modelize<T>(JsonObject json);
		void Modelize<T>(T target, JsonObject json);
		void FlushCache<T>();
	}
}
