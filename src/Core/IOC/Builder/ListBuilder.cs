using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.IOC.Builder {

	/// <summary>
	/// Keeps a list of items instantiated from itemPrefab under target (this object when target
	/// is not set). Item i is the i-th one built and not yet removed.
	/// </summary>
	public class ListBuilder : MonoBehaviour {
		public GameObject itemPrefab;
		public Transform target;

		private readonly List<GameObject> items = new List<GameObject>();

		/// <summary>
		/// Adds or destroys items until there are exactly count.
		/// </summary>
		public void Ensure(int count) {
			while (items.Count < count) {
				AddItem();
			}
			while (items.Count > count) {
				Destroy(items[items.Count - 1]);
				items.RemoveAt(items.Count - 1);
			}
		}

		/// <summary>
		/// The T of item index, adding items up to it when the list is shorter.
		/// </summary>
		public T Resolve<T>(int index) {
			while (items.Count <= index) {
				AddItem();
			}
			return Hierarchy.FindComponent<T>(items[index]);
		}

		/// <summary>
		/// The T of a new item added at the end.
		/// </summary>
		public T Resolve<T>() {
			return Hierarchy.FindComponent<T>(AddItem());
		}

		public void RemoveAll() {
			foreach (GameObject item in items) {
				Destroy(item);
			}
			items.Clear();
		}

		private GameObject AddItem() {
			GameObject item = Instantiate(itemPrefab, target != null ? target : transform, false);
			item.SetActive(true);
			items.Add(item);
			return item;
		}
	}
}
