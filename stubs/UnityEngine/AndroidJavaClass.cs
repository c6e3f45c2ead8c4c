// Stand-in for UnityEngine's AndroidJavaClass: a handle on a Java class of the stand-in device.
namespace UnityEngine {
	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
