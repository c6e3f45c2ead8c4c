// Stand-in for UnityEngine's AndroidJavaObject: a handle on a Java object of the stand-in device (AndroidDevice answers the calls).
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		internal readonly string javaClass;

		/// <summary>
		/// The constructor arguments are ignored here, while Unity passes them to the Java
		/// constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) {
			javaClass = className;
		}

		public void Call(string methodName, params object[] args) {
			AndroidDevice.Call(javaClass, methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			return (ReturnType)AndroidDevice.Call(javaClass, methodName, args);
		}

		public void CallStatic(string methodName, params object[] args) {
			AndroidDevice.Call(javaClass, methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) {
			return (ReturnType)AndroidDevice.Call(javaClass, methodName, args);
		}

		public FieldType Get<FieldType>(string fieldName) {
			return (FieldType)AndroidDevice.Get(javaClass, fieldName);
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			return (FieldType)AndroidDevice.Get(javaClass, fieldName);
		}

		public void Dispose() {
		}
	}
}
