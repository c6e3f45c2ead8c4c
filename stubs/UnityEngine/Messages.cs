// Part of the engine stand-in: finds and calls script messages (Awake, Update, OnApplicationPause...) by name, as Unity does by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Looks a message method up by name on the script's class and its bases, stopping at the
	/// engine base types, and caches the result; a returned IEnumerator starts as a coroutine on a
	/// MonoBehaviour.
	/// </summary>
	internal static class Messages {
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		private static readonly Dictionary<(Type, string, int), MethodInfo> found = new Dictionary<(Type, string, int), MethodInfo>();

		public static bool Has(Object target, string message) {
			return Find(target.GetType(), message, Type.EmptyTypes) != null;
		}

		public static void Send(Object target, string message) {
			Send(target, message, Type.EmptyTypes, null);
		}

		public static void Send(Object target, string message, bool value) {
			Send(target, message, new Type[] { typeof(bool) }, new object[] { value });
		}

		public static void Send(Object target, string message, string value) {
			Send(target, message, new Type[] { typeof(string) }, new object[] { value });
		}

		public static void Send(Object target, string message, object value) {
			Send(target, message, new Type[] { value.GetType() }, new object[] { value });
		}

		private static void Send(Object target, string message, Type[] parameterTypes, object[] args) {
			MethodInfo method = Find(target.GetType(), message, parameterTypes);
			if (method == null) return;
			try {
				object result = method.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				MonoBehaviour behaviour = target as MonoBehaviour;
				if (routine != null && behaviour != null) behaviour.StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				FrameLoop.Report(e.InnerException ?? e);
			}
		}

		private static MethodInfo Find(Type type, string message, Type[] parameterTypes) {
			(Type, string, int) key = (type, message, parameterTypes.Length);
			MethodInfo method;
			if (found.TryGetValue(key, out method)) return method;
			for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType) {
				method = t.GetMethod(message, Declared, null, parameterTypes, null);
				if (method != null) break;
			}
			found[key] = method;
			return method;
		}

		private static bool IsEngineBase(Type t) {
			return t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Object);
		}
	}
}
