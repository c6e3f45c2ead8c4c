// Stand-in for UnityEngine's GameObject: a named node of the scene with its components and its active state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class GameObject : Object {
		internal static readonly List<GameObject> live = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		internal bool dontDestroyOnLoad;
		internal bool active = true;
		private bool changingActive;

		/// <summary>
		/// Any string is accepted as a tag in this stub; Unity throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, false, false) {
		}

		internal GameObject(string name, bool asAsset, bool withRectTransform) {
			this.name = name;
			isAsset = asAsset;
			Attach(withRectTransform ? new RectTransform() : new Transform());
			if (!isAsset) live.Add(this);
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get {
				Transform parent = transform.parent;
				return active && (parent == null || parent.gameObject.activeInHierarchy);
			}
		}

		internal bool isLive {
			get { return !isAsset && !isDestroyed; }
		}

		/// <summary>
		/// As in the engine, a call made while this object's own activation or deactivation is
		/// running (from its OnEnable or OnDisable) is refused with an error.
		/// </summary>
		public void SetActive(bool value) {
			if (changingActive) {
				Debug.LogError("GameObject is already being activated or deactivated.");
				return;
			}
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			changingActive = true;
			try {
				ActiveInHierarchyChanged(wasActive);
			} finally {
				changingActive = false;
			}
		}

		internal void ActiveInHierarchyChanged(bool wasActive) {
			bool nowActive = activeInHierarchy;
			if (!isLive || wasActive == nowActive) return;
			if (nowActive) {
				Activate();
			} else {
				Deactivate();
			}
		}

		internal void MakeLive() {
			isAsset = false;
			live.Add(this);
			foreach (Transform child in transform.children) child.gameObject.MakeLive();
		}

		/// <summary>
		/// The behaviours of the whole activated hierarchy are gathered first and all of them wake,
		/// even where an earlier Awake deactivates them again; those get OnEnable when next activated.
		/// </summary>
		internal void Activate() {
			List<MonoBehaviour> waking = new List<MonoBehaviour>();
			CollectWaking(waking);
			foreach (MonoBehaviour behaviour in waking) {
				if (!behaviour.isDestroyed) behaviour.Activated();
			}
		}

		private void CollectWaking(List<MonoBehaviour> result) {
			foreach (Component c in components) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null) result.Add(behaviour);
			}
			foreach (Transform child in transform.children) {
				if (child.gameObject.activeSelf && !child.gameObject.isDestroyed) child.gameObject.CollectWaking(result);
			}
		}

		internal void Deactivate() {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null && behaviour.awoken) behaviour.Deactivated();
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
			}
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
				foreach (GameObject go in live.ToArray()) {
					if (go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
					Transform found = go.transform.Find(parts[1]);
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			foreach (GameObject go in live.ToArray()) {
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}

		/// <summary>
		/// This stub adds no collider and gives only Quad a mesh, leaving other shapes empty; Unity
		/// adds the shape's collider and mesh to every primitive.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type) {
			GameObject go = new GameObject(type.ToString());
			MeshFilter filter = go.AddComponent<MeshFilter>();
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Quad) {
				filter.mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(-0.5f, 0.5f, 0) };
				filter.mesh.uv = new[] { new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 1) };
				filter.mesh.triangles = new[] { 0, 1, 2, 1, 0, 3 };
			}
			return go;
		}

		/// <summary>
		/// Calls the method of that name taking the value's type on every script of this object (as the physics
		/// would call OnCollisionEnter).
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null && !behaviour.isDestroyed) Messages.Send(behaviour, methodName, value);
			}
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// A class marked DisallowMultipleComponent can be added a second time here; Unity refuses
		/// to add it again.
		/// </summary>
		public Component AddComponent(Type componentType) {
			Component component = AddWithoutMessages(componentType);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && isLive && activeInHierarchy) behaviour.Activated();
			return component;
		}

		internal Component AddWithoutMessages(Type componentType) {
			foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				// Only the first type a RequireComponent names is added here; Unity adds every
				// type it names, which can be up to three.
				if (required.m_Type0 != null && GetComponent(required.m_Type0) == null) AddWithoutMessages(required.m_Type0);
			}
			if (componentType == typeof(RectTransform)) {
				if (!(transform is RectTransform)) transform.ReplaceWith(new RectTransform());
				return transform;
			}
			if (componentType == typeof(Transform)) return transform;
			Component component = (Component)Activator.CreateInstance(componentType, true);
			Attach(component);
			return component;
		}

		internal void Attach(Component component) {
			component.owner = this;
			components.Add(component);
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T[] GetComponents<T>() {
			List<T> result = new List<T>();
			foreach (Component c in components) {
				if (c is T) result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>() {
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive) {
			if (!includeInactive && !activeInHierarchy) return null;
			Component own = GetComponent(type);
			if (own != null) return own;
			foreach (Transform child in transform.children) {
				Component found = child.gameObject.GetComponentInChildren(type, includeInactive);
				if (found != null) return found;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>() {
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			Component[] found = GetComponentsInChildren(typeof(T), includeInactive);
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++) result[i] = (T)(object)found[i];
			return result;
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> result = new List<Component>();
			CollectInChildren(type, includeInactive, result);
			return result.ToArray();
		}

		private void CollectInChildren(Type type, bool includeInactive, List<Component> result) {
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) result.Add(c);
			}
			foreach (Transform child in transform.children) {
				child.gameObject.CollectInChildren(type, includeInactive, result);
			}
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				if (!t.gameObject.activeInHierarchy) continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		internal override void DestroyNow() {
			if (isDestroyed) return;
			if (isLive && activeInHierarchy) Deactivate();
			DestroyTree();
			Transform parent = transform.parent;
			if (parent != null) parent.children.Remove(transform);
			transform.parentTransform = null;
		}

		private void DestroyTree() {
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.DestroyTree();
			}
			foreach (Component c in components.ToArray()) {
				MonoBehaviour behaviour = c as MonoBehaviour;
				if (behaviour != null) behaviour.Destroyed();
				c.isDestroyed = true;
			}
			live.Remove(this);
			isDestroyed = true;
		}
	}
}
