// Stand-in for UnityEngine.Purchasing's IExtensionProvider (store extensions; the stand-in store has none).
namespace UnityEngine.Purchasing {
	public interface IExtensionProvider {
	}
}
