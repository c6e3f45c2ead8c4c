// Stand-in for UnityEngine's AndroidJavaRunnable: code handed to the Java side to run.
namespace UnityEngine {
	public delegate void AndroidJavaRunnable();
}
