// Stand-in for UnityEngine's Object: base of every engine object, with Unity's "a destroyed object equals null", Instantiate and Destroy.
using System;

namespace UnityEngine {
	/// <summary>
	/// Numbers objects from a shared counter, and CloneAsset gives a shallow copy a new number and
	/// clears its destroyed flag. The name is read from and written to NameOwner's object, Destroy
	/// defers through FrameLoop, and DestroyImmediate marks the object destroyed at once.
	/// </summary>
	public class Object {
		private static int lastId;

		private int instanceId = ++lastId;
		private string objectName = "";
		internal bool isDestroyed;

		public string name {
			get { return NameOwner().objectName; }
			set { NameOwner().objectName = value; }
		}

		internal virtual Object NameOwner() {
			return this;
		}

		public int GetInstanceID() {
			return instanceId;
		}

		public override string ToString() {
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other) {
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() {
			return instanceId;
		}

		private static bool IsNull(Object o) {
			return ReferenceEquals(o, null) || o.isDestroyed;
		}

		public static bool operator ==(Object x, Object y) {
			bool xNull = IsNull(x);
			bool yNull = IsNull(y);
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) {
			return !(x == y);
		}

		public static implicit operator bool(Object exists) {
			return !IsNull(exists);
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Cloner.Instantiate(original, null, false, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T)Cloner.Instantiate(original, null, false, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object {
			return (T)Cloner.Instantiate(original, parent, false, null, null);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			return (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
		}

		public static void Destroy(Object obj) {
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t) {
			if (IsNull(obj)) return;
			FrameLoop.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) {
			if (IsNull(obj)) return;
			obj.DestroyNow();
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			if (target is Component) go = ((Component)target).gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		internal virtual void DestroyNow() {
			isDestroyed = true;
		}

		internal virtual Object CloneAsset() {
			Object copy = (Object)MemberwiseClone();
			copy.instanceId = ++lastId;
			copy.isDestroyed = false;
			return copy;
		}
	}
}
