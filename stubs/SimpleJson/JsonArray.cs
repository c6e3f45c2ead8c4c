// Stand-in for SimpleJson's JsonArray: a JSON array as a list of values; ToString gives its JSON text.
using System.Collections.Generic;

namespace SimpleJson {
	public class JsonArray : List<object> {
		public override string ToString() {
			return SimpleJSON.SerializeObject(this);
		}
	}
}
