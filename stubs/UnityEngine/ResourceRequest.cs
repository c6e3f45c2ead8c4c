// Stand-in for UnityEngine's ResourceRequest: an asynchronous Resources load, done at once.
namespace UnityEngine {
	public class ResourceRequest : AsyncOperation {
		internal ResourceRequest() : base(true) {
		}
	}
}
