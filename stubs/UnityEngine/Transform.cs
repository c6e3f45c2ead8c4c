// Stand-in for UnityEngine's Transform: the hierarchy (parent, children, siblings) and a local position, rotation and scale, with world values worked out through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPos = new Vector3(0f, 0f, 0f);
		internal Quaternion localRot = Quaternion.identity;
		internal Vector3 localScl = new Vector3(1f, 1f, 1f);

		internal Transform() {
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.parentTransform != null) t = t.parentTransform;
				return t;
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Vector3 localPosition {
			get { return GetLocalPosition(); }
			set { SetLocalPosition(value); }
		}

		public Quaternion localRotation {
			get { return localRot; }
			set { localRot = value; }
		}

		public Vector3 localScale {
			get { return localScl; }
			set { localScl = value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? GetLocalPosition() : parentTransform.TransformPoint(GetLocalPosition()); }
			set { SetLocalPosition(parentTransform == null ? value : parentTransform.InverseTransformPoint(value)); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRot = parentTransform == null ? value : Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScl : Multiply(parentTransform.lossyScale, localScl); }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles {
			get { return localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); }
		}

		public Vector3 up {
			get { return rotation * new Vector3(0f, 1f, 0f); }
		}

		public Vector3 forward {
			get { return rotation * new Vector3(0f, 0f, 1f); }
		}

		internal virtual Vector3 GetLocalPosition() {
			return localPos;
		}

		internal virtual void SetLocalPosition(Vector3 value) {
			localPos = value;
		}

		public void SetParent(Transform p) {
			SetParent(p, true);
		}

		/// <summary>
		/// Unlike Unity, this sends no OnTransformParentChanged or OnTransformChildrenChanged
		/// message to scripts after the parent changes; only the active-in-hierarchy change is
		/// passed on.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays) {
			for (Transform t = p; t != null; t = t.parentTransform) {
				if (t == this) {
					Debug.LogError("Cannot make " + name + " a child of itself or of its own child");
					return;
				}
			}
			bool wasActive = gameObject != null && gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
				localScl = p == null ? worldScale : Divide(worldScale, p.lossyScale);
			}
			if (gameObject != null) gameObject.ActiveInHierarchyChanged(wasActive);
		}

		/// <summary>
		/// An out-of-range index throws the list's ArgumentOutOfRangeException here, while Unity
		/// throws a UnityException saying the child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) {
			return children[index];
		}

		public Transform Find(string n) {
			Transform current = this;
			foreach (string part in n.Split('/')) {
				if (part.Length == 0) continue;
				current = current.children.Find(c => c.name == part);
				if (current == null) return null;
			}
			return current;
		}

		public void DetachChildren() {
			foreach (Transform child in children.ToArray()) {
				child.SetParent(null, true);
			}
		}

		/// <summary>
		/// A transform without a parent gives 0 here, while Unity gives its place among the scene's
		/// root objects.
		/// </summary>
		public int GetSiblingIndex() {
			return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
		}

		public void SetSiblingIndex(int index) {
			// Root transforms are not reordered here, while Unity moves them among the scene's
			// root objects.
			if (parentTransform == null) return;
			List<Transform> siblings = parentTransform.children;
			siblings.Remove(this);
			if (index < 0) index = 0;
			if (index > siblings.Count) index = siblings.Count;
			siblings.Insert(index, this);
		}

		public void SetAsFirstSibling() {
			SetSiblingIndex(0);
		}

		public void SetAsLastSibling() {
			if (parentTransform != null) SetSiblingIndex(parentTransform.children.Count);
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 local = GetLocalPosition() + localRot * Multiply(localScl, point);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			return Divide(Inverse(localRot) * (inParent - GetLocalPosition()), localScl);
		}

		public Vector3 TransformDirection(Vector3 direction) {
			return rotation * direction;
		}

		public void LookAt(Vector3 worldPosition) {
			Vector3 direction = worldPosition - position;
			if (direction.x == 0f && direction.y == 0f && direction.z == 0f) return;
			rotation = Quaternion.LookRotation(direction);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) {
			Vector3 direction = worldPosition - position;
			if (direction.x == 0f && direction.y == 0f && direction.z == 0f) return;
			rotation = Quaternion.LookRotation(direction, worldUp);
		}

		public void Rotate(Vector3 axis, float angle) {
			localRot = localRot * Quaternion.AngleAxis(angle, axis);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}

		internal void ReplaceWith(Transform replacement) {
			GameObject go = owner;
			replacement.owner = go;
			go.components[0] = replacement;
			replacement.parentTransform = parentTransform;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = replacement;
			replacement.children.AddRange(children);
			foreach (Transform child in children) child.parentTransform = replacement;
			replacement.localRot = localRot;
			replacement.localScl = localScl;
			replacement.SetLocalPosition(GetLocalPosition());
			children.Clear();
			parentTransform = null;
			owner = null;
			isDestroyed = true;
		}

		internal virtual void CopyFrom(Transform original) {
			localPos = original.localPos;
			localRot = original.localRot;
			localScl = original.localScl;
		}

		private static Quaternion Inverse(Quaternion q) {
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		private static Vector3 Multiply(Vector3 a, Vector3 b) {
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		private static Vector3 Divide(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
	}
}
