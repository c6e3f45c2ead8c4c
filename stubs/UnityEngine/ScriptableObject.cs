// Stand-in for UnityEngine's ScriptableObject: a data asset; CreateInstance sends it Awake and OnEnable as Unity does.
using System;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static T CreateInstance<T>() where T : ScriptableObject {
			return (T)CreateInstance(typeof(T));
		}

		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
			instance.name = "";
			Messages.Send(instance, "Awake");
			Messages.Send(instance, "OnEnable");
			return instance;
		}
	}
}
