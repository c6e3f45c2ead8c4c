// Stand-in for SimpleJson's static class (named SimpleJSON as src calls it): parsing and mapping are handed on to Newtonsoft.Json.
using System;
using System.IO;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJson {
	public static class SimpleJSON {
		private static readonly JsonSerializer writer = JsonSerializer.Create(new JsonSerializerSettings());

		private static readonly JsonSerializer reader = JsonSerializer.Create(new JsonSerializerSettings {
			DateParseHandling = DateParseHandling.None,
			NullValueHandling = NullValueHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			Converters = { new TreeConverter() }
		});

		/// <summary>
		/// Gives a JsonObject, JsonArray, long (whole numbers), double, string, bool or null.
		/// </summary>
		public static object DeserializeObject(string json) {
			using (var text = new JsonTextReader(new StringReader(json))) {
				text.DateParseHandling = DateParseHandling.None;
				text.FloatParseHandling = FloatParseHandling.Double;
				return ToTree(JToken.ReadFrom(text));
			}
		}

		/// <summary>
		/// json is JSON text or a value already parsed (JsonObject, JsonArray, ...).
		/// </summary>
		public static T DeserializeObject<T>(object json) {
			object tree = json is string ? DeserializeObject((string)json) : json;
			if (tree == null)
				return default(T);
			if (tree is T)
				return (T)tree;
			return JToken.FromObject(tree, writer).ToObject<T>(reader);
		}

		public static string SerializeObject(object json) {
			using (var text = new StringWriter()) {
				writer.Serialize(text, json);
				return text.ToString();
			}
		}

		private static object ToTree(JToken token) {
			switch (token.Type) {
				case JTokenType.Object:
					var obj = new JsonObject();
					foreach (JProperty property in ((JObject)token).Properties())
						obj[property.Name] = ToTree(property.Value);
					return obj;
				case JTokenType.Array:
					var array = new JsonArray();
					foreach (JToken item in (JArray)token)
						array.Add(ToTree(item));
					return array;
				case JTokenType.Integer:
					object whole = ((JValue)token).Value;
					return whole is long ? whole : (double)(BigInteger)whole;
				case JTokenType.Float:
					return Convert.ToDouble(((JValue)token).Value);
				case JTokenType.Null:
				case JTokenType.Undefined:
					return null;
				default:
					return ((JValue)token).Value;
			}
		}

		/// <summary>
		/// Reads members typed object, JsonObject or JsonArray as the same plain values DeserializeObject gives.
		/// </summary>
		private class TreeConverter : JsonConverter {
			public override bool CanWrite {
				get { return false; }
			}

			public override bool CanConvert(Type objectType) {
				return objectType == typeof(object) || objectType == typeof(JsonObject) || objectType == typeof(JsonArray);
			}

			public override object ReadJson(JsonReader jsonReader, Type objectType, object existingValue, JsonSerializer serializer) {
				return ToTree(JToken.ReadFrom(jsonReader));
			}

			public override void WriteJson(JsonWriter jsonWriter, object value, JsonSerializer serializer) {
				throw new NotSupportedException();
			}
		}
	}
}
