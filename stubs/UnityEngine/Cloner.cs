// Part of the engine stand-in: Object.Instantiate. A GameObject (or a component's GameObject) is copied with its children and components; the fields Unity would keep (engine fields, and public or [SerializeField] fields of scripts, of a type Unity can keep) are copied, lists and [Serializable] objects as new copies, and references to objects inside the copied hierarchy point to their copies. Other engine objects (textures, materials...) are copied field by field.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	internal static class Cloner {
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private const int MaxDepth = 7;

		/// <summary>
		/// Unity never shares a nested [Serializable] object between the original and its clone;
		/// past its depth limit it drops the deeper data. Here, nesting past MaxDepth gives the
		/// clone the original's own object.
		/// </summary>
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation) {
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component component = original as Component;
			GameObject go = component != null ? component.gameObject : original as GameObject;
			if (go == null) {
				Object copy = original.CloneAsset();
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject) {
					Messages.Send(copy, "Awake");
					Messages.Send(copy, "OnEnable");
				}
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyObjects(go, map);
			root.name = go.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) CopyComponent((Component)pair.Key, (Component)pair.Value, map);
			}
			if (parent != null) root.transform.SetParent(parent, worldPositionStays);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			bool inScene = parent == null || parent.gameObject.isLive;
			if (inScene) {
				root.MakeLive();
				if (root.activeInHierarchy) root.Activate();
			}
			return component != null ? map[component] : root;
		}

		private static GameObject CopyObjects(GameObject original, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name, true, original.transform is RectTransform);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.active = original.active;
			copy.transform.CopyFrom(original.transform);
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in original.transform.children) {
				GameObject childCopy = CopyObjects(child.gameObject, map);
				childCopy.transform.parentTransform = copy.transform;
				copy.transform.children.Add(childCopy.transform);
			}
			return copy;
		}

		private static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map) {
			Behaviour behaviour = from as Behaviour;
			if (behaviour != null) ((Behaviour)to).isEnabled = behaviour.isEnabled;
			CopyFields(from, to, map, 0);
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
			for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Declared)) {
					if (!IsKept(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
				}
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map, int depth) {
			if (value == null) return null;
			Object unityObject = value as Object;
			if (unityObject != null) {
				Object mapped;
				return map.TryGetValue(unityObject, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsValueType || value is string) return value;
			if (type.IsArray) {
				Array source = (Array)value;
				Array copy = Array.CreateInstance(type.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map, depth), i);
				return copy;
			}
			if (IsList(type)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map, depth));
				return copy;
			}
			if (depth >= MaxDepth) return value;
			object instance = NewBlank(type);
			CopyFields(value, instance, map, depth + 1);
			return instance;
		}

		internal static bool IsKept(FieldInfo f) {
			if (f.IsInitOnly || f.IsLiteral || f.IsStatic || f.IsNotSerialized) return false;
			bool engine = f.DeclaringType.Assembly == typeof(Object).Assembly;
			if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
			return IsKeptType(f.FieldType);
		}

		private static bool IsKeptType(Type type) {
			// Every value type counts as kept here, so a script's struct field without
			// [Serializable] is copied too; Unity keeps only its own structs and those marked
			// [Serializable].
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return true;
			if (typeof(Object).IsAssignableFrom(type)) return true;
			// Arrays of arrays, lists of lists and arrays inside lists pass these checks and are
			// copied here; Unity does not serialize such nested collections, so its clone does not
			// get their contents.
			if (type.IsArray) return type.GetArrayRank() == 1 && IsKeptType(type.GetElementType());
			if (IsList(type)) return IsKeptType(type.GetGenericArguments()[0]);
			return IsSerializableClass(type);
		}

		internal static bool IsSerializableClass(Type type) {
			return type.IsClass && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && !typeof(Object).IsAssignableFrom(type)
				&& type != typeof(string) && !type.IsArray && !IsList(type) && type.IsDefined(typeof(SerializableAttribute), false);
		}

		internal static bool IsList(Type type) {
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static object NewBlank(Type type) {
			try {
				return Activator.CreateInstance(type, true);
			} catch (MissingMethodException) {
				return RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		private static bool IsEngineBase(Type t) {
			return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component) || t == typeof(Object);
		}
	}
}
