using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.IOC {

	/// <summary>
	/// Breadth-first searches of a GameObject hierarchy, used by the graph and the builders.
	/// </summary>
	internal static class Hierarchy {

		/// <summary>
		/// The nearest descendant of that name that holds a component of the given type (any
		/// descendant of that name when the type is GameObject or Transform), or null.
		/// </summary>
		public static Transform FindChild(Transform root, string name, Type type) {
			Queue<Transform> queue = new Queue<Transform>();
			Enqueue(queue, root);
			while (queue.Count > 0) {
				Transform t = queue.Dequeue();
				if (t.name == name && (type == typeof(GameObject) || type.IsInstanceOfType(t) || t.GetComponent(type) != null)) return t;
				Enqueue(queue, t);
			}
			return null;
		}

		/// <summary>
		/// The first component that is a T, on the root or nearest to it, or default.
		/// </summary>
		public static T FindComponent<T>(GameObject root) {
			Queue<Transform> queue = new Queue<Transform>();
			queue.Enqueue(root.transform);
			while (queue.Count > 0) {
				Transform t = queue.Dequeue();
				foreach (Component c in t.GetComponents<Component>()) {
					if (c is T) return (T)(object)c;
				}
				Enqueue(queue, t);
			}
			return default(T);
		}

		private static void Enqueue(Queue<Transform> queue, Transform parent) {
			for (int i = 0; i < parent.childCount; i++) {
				queue.Enqueue(parent.GetChild(i));
			}
		}
	}
}
