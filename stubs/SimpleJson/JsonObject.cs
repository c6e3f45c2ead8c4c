// Stand-in for SimpleJson's JsonObject: a JSON object as a dictionary of string keys; ToString gives its JSON text.
using System.Collections;
using System.Collections.Generic;

namespace SimpleJson {
	public class JsonObject : IDictionary<string, object> {
		private readonly Dictionary<string, object> members = new Dictionary<string, object>();

		/// <summary>
		/// Members are read only by key in this stub, unlike SimpleJson's JsonObject, which also
		/// gives the member at a position through an int indexer.
		/// </summary>
		public object this[string key] {
			get { return members[key]; }
			set { members[key] = value; }
		}

		public ICollection<string> Keys {
			get { return members.Keys; }
		}

		public ICollection<object> Values {
			get { return members.Values; }
		}

		public int Count {
			get { return members.Count; }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		public void Add(string key, object value) {
			members.Add(key, value);
		}

		public bool ContainsKey(string key) {
			return members.ContainsKey(key);
		}

		public bool Remove(string key) {
			return members.Remove(key);
		}

		public bool TryGetValue(string key, out object value) {
			return members.TryGetValue(key, out value);
		}

		public void Clear() {
			members.Clear();
		}

		void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) {
			members.Add(item.Key, item.Value);
		}

		bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) {
			return ((ICollection<KeyValuePair<string, object>>)members).Contains(item);
		}

		void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) {
			((ICollection<KeyValuePair<string, object>>)members).CopyTo(array, arrayIndex);
		}

		bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) {
			return ((ICollection<KeyValuePair<string, object>>)members).Remove(item);
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator() {
			return members.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return members.GetEnumerator();
		}

		public override string ToString() {
			return SimpleJSON.SerializeObject(this);
		}
	}
}
