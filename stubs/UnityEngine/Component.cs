// Stand-in for UnityEngine's Component: something attached to a GameObject, with the component look-ups.
using System;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner == null ? null : owner.transform; }
		}

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		internal override Object NameOwner() {
			return owner == null ? (Object)this : owner;
		}

		public T GetComponent<T>() {
			return owner.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return owner.GetComponent(type);
		}

		public T[] GetComponents<T>() {
			return owner.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() {
			return owner.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive) {
			return owner.GetComponentInChildren<T>(includeInactive);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive) {
			return owner.GetComponentInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>() {
			return owner.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			return owner.GetComponentsInChildren(type, includeInactive);
		}

		public T GetComponentInParent<T>() {
			return owner.GetComponentInParent<T>();
		}

		/// <summary>
		/// A component that another component on the same GameObject requires through
		/// RequireComponent is removed anyway here; Unity refuses to destroy it.
		/// </summary>
		internal override void DestroyNow() {
			if (isDestroyed) return;
			if (this is Transform) {
				Debug.LogError("Destroying the Transform of a GameObject is not allowed: " + name);
				return;
			}
			if (this is MonoBehaviour) ((MonoBehaviour)this).Destroyed();
			if (owner != null) owner.components.Remove(this);
			isDestroyed = true;
		}
	}
}
