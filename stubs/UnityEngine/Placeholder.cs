// Part of the engine stand-in: prefabs are engine assets and are not in the project, so Make builds a blank prefab-like asset from a component's own declarations (not live: only Instantiate'd copies get Awake, Update...).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Placeholder {
		private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		private const int MaxDepth = 8;

		/// <summary>Root components of the prefab held by a [Serializable] field, keyed "DeclaringTypeName.fieldName" (e.g. "AppWorkflowManager.loginWorkflowBuilder"): Make fills that object's null GameObject fields with Make(Roots[key]).
		/// The same key on a component's own GameObject field (e.g. "FenremexText.RegularTextPrefab") names the prefab that field holds;
		/// with no types, on a field of any type (e.g. "DragItem.dropped"), it leaves the field empty, as a prefab leaves a field set only at run time.
		/// A key with a '/' instead names a child by the path of names from its prefab's root (e.g. "ChoiceQuestionPanel/answersBuilder/itemPrefab"):
		/// that child gets those components, and when it is held by a GameObject field (a list's item template) it is left inactive, as a template is.</summary>
		public static readonly Dictionary<string, Type[]> Roots = new Dictionary<string, Type[]>();

		/// <summary>The project's asset that a field of its type holds (e.g. a ScriptableObject data set), in place of a blank one.</summary>
		public static readonly Dictionary<Type, Object> Assets = new Dictionary<Type, Object>();

		public static GameObject Make<T>() where T : Component {
			return Make(typeof(T));
		}

		/// <summary>
		/// A GameObject named after the first type, with those components. From the component's fields (its type and bases, any
		/// visibility): each [InjectComponent("name")] field gets a child of that name (carrying the field's component,
		/// itself filled the same way, when the type is a concrete component); each null public or [SerializeField] field
		/// gets a blank child with its component (GameObject, Transform), blank art (Sprite, Texture, AudioClip, Font,
		/// Material), a blank ScriptableObject, an empty string, array or list, or a new [Serializable] object filled the
		/// same way. Every GameObject carries a RectTransform, and each that carries a component an Animator.
		/// </summary>
		public static GameObject Make(params Type[] rootComponents) {
			GameObject root = new GameObject(rootComponents[0].Name, true, true);
			foreach (Type rootComponent in rootComponents) {
				if (!typeof(Component).IsAssignableFrom(rootComponent)) throw new ArgumentException(rootComponent + " is not a Component");
				Fill(root, rootComponent, 0, new HashSet<Type>());
			}
			return root;
		}

		private static Component Fill(GameObject go, Type componentType, int depth, HashSet<Type> path) {
			Component component = go.GetComponent(componentType) ?? go.AddWithoutMessages(componentType);
			if (go.GetComponent(typeof(Animator)) == null) go.AddWithoutMessages(typeof(Animator));
			if (depth >= MaxDepth || !path.Add(componentType)) return component;
			FillFields(component, go, depth, path, null);
			path.Remove(componentType);
			return component;
		}

		private static void FillFields(object target, GameObject holder, int depth, HashSet<Type> path, string rootsKey) {
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Declared)) {
					string childName = InjectComponentName(f);
					if (childName != null) {
						MakeInjectChild(holder, childName, f.FieldType, depth, path);
						continue;
					}
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))) continue;
					object blank = Blank(f, f.GetValue(target), holder, depth, path, rootsKey);
					if (blank != null) f.SetValue(target, blank);
				}
			}
		}

		private static object Blank(FieldInfo f, object value, GameObject holder, int depth, HashSet<Type> path, string rootsKey) {
			Type type = f.FieldType;
			if (Cloner.IsSerializableClass(type)) {
				object instance = value ?? Cloner.NewBlank(type);
				if (depth < MaxDepth) FillFields(instance, holder, depth + 1, path, f.DeclaringType.Name + "." + f.Name);
				return value == null ? instance : null;
			}
			if (value != null) return null;
			Type[] none;
			if (rootsKey == null && Roots.TryGetValue(f.DeclaringType.Name + "." + f.Name, out none) && none.Length == 0) return null;
			if (type == typeof(string)) return "";
			if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
			if (Cloner.IsList(type)) return Activator.CreateInstance(type);
			if (!typeof(Object).IsAssignableFrom(type)) return null;
			Object asset;
			if (Assets.TryGetValue(type, out asset)) return asset;
			Type[] root;
			if (type == typeof(GameObject) && rootsKey != null && Roots.TryGetValue(rootsKey, out root)) return Make(root);
			if (type == typeof(GameObject) && rootsKey == null && Roots.TryGetValue(f.DeclaringType.Name + "." + f.Name, out root)) return Make(root);
			bool shared = rootsKey == null;
			if (type == typeof(GameObject)) {
				GameObject template = Child(holder, f.Name, shared);
				if (FillByPath(template, depth, path)) template.SetActive(false);
				FillChildrenByPath(template, depth, path);
				return template;
			}
			if (type == typeof(Transform) || type == typeof(RectTransform)) {
				GameObject held = Child(holder, f.Name, shared);
				FillByPath(held, depth, path);
				FillChildrenByPath(held, depth, path);
				return held.transform;
			}
			if (typeof(Component).IsAssignableFrom(type)) {
				GameObject child = Child(holder, f.Name, shared);
				FillByPath(child, depth, path);
				return type.IsAbstract ? null : Fill(child, type, depth + 1, path);
			}
			if (type == typeof(Material)) {
				Material material = new Material((Shader)null);
				material.name = f.Name;
				return material;
			}
			if (typeof(ScriptableObject).IsAssignableFrom(type)) return type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
			return Resources.BlankArt(type, f.Name);
		}

		private static void MakeInjectChild(GameObject holder, string name, Type fieldType, int depth, HashSet<Type> path) {
			GameObject child = Child(holder, name, true);
			FillByPath(child, depth, path);
			if (fieldType == typeof(GameObject) || fieldType == typeof(Transform) || fieldType == typeof(RectTransform)) return;
			if (typeof(Component).IsAssignableFrom(fieldType) && !fieldType.IsAbstract) Fill(child, fieldType, depth + 1, path);
		}

		private static bool FillByPath(GameObject go, int depth, HashSet<Type> path) {
			string key = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) key = t.name + "/" + key;
			Type[] types;
			if (!Roots.TryGetValue(key, out types)) return false;
			foreach (Type type in types) Fill(go, type, depth + 1, path);
			return true;
		}

		/// <summary>
		/// A key one name longer than the path of a GameObject field's object (e.g. ".../itemPrefab/Title/icon") gives that
		/// object an active child of that name with those components, for code that looks below the object it holds.
		/// </summary>
		private static void FillChildrenByPath(GameObject go, int depth, HashSet<Type> path) {
			string prefix = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) prefix = t.name + "/" + prefix;
			prefix += "/";
			foreach (KeyValuePair<string, Type[]> root in Roots) {
				if (!root.Key.StartsWith(prefix, StringComparison.Ordinal) || root.Key.IndexOf('/', prefix.Length) >= 0) continue;
				GameObject child = Child(go, root.Key.Substring(prefix.Length), true);
				foreach (Type type in root.Value) Fill(child, type, depth + 1, path);
			}
		}

		private static GameObject Child(GameObject holder, string name, bool shared) {
			if (shared) {
				Transform existing = holder.transform.Find(name);
				if (existing != null) return existing.gameObject;
			}
			GameObject child = new GameObject(name, true, true);
			child.transform.SetParent(holder.transform, false);
			return child;
		}

		private static string InjectComponentName(FieldInfo f) {
			foreach (CustomAttributeData attribute in f.CustomAttributes) {
				if (attribute.AttributeType.Name != "InjectComponentAttribute") continue;
				if (attribute.ConstructorArguments.Count > 0 && attribute.ConstructorArguments[0].Value is string) {
					return (string)attribute.ConstructorArguments[0].Value;
				}
				return f.Name;
			}
			return null;
		}
	}
}
