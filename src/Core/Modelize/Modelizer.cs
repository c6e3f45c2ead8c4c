/*
 * Builds model objects from JSON dictionaries by reflection. Make chooses the instance, from a
 * per-type recency cache for [Modelize] types whose JSON holds a non-null id and otherwise new,
 * and Fill copies each JSON member onto a matching public member through ConvertValue.
 * ConvertValue calls Make again for nested objects and itself for array and list items, so caching
 * applies at every depth. The caches persist between calls until FlushCache drops a type's cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using SimpleJson;

using Fenremex.Core.Logging;

namespace Fenremex.Core.Modelize {

	/// <summary>
	/// Copies JSON members onto the public fields and settable properties of the same name;
	/// members the JSON does not hold keep their values. Nested objects and arrays become the
	/// member's type. A [Modelize] class, at any depth, goes through its cache: a known id gives
	/// the cached instance, updated.
	/// </summary>
	public class Modelizer : IModelizer {
		private static readonly SmartLogger logger = SmartLogger.GetLogger<Modelizer>();

		/// <summary>
		/// models maps id to instance; recent holds the same ids, most recent first; size is read
		/// from the attribute once, when the cache is made.
		/// </summary>
		private class Cache {
			public int size;
			public readonly Dictionary<string, object> models = new Dictionary<string, object>();
			public readonly LinkedList<string> recent = new LinkedList<string>();
		}

		private readonly Dictionary<Type, Cache> caches = new Dictionary<Type, Cache>();

		public T Modelize<T>(JsonObject json) {
			return (T)Make(typeof(T), json);
		}

		/// <summary>
		/// Fills the given instance without any cache lookup; target must not be null, since Fill
		/// calls GetType on it.
		/// </summary>
		public void Modelize<T>(T target, JsonObject json) {
			Fill(target, json);
		}

		/// <summary>
		/// Instances already returned keep their values, but the next Make of a known id creates a
		/// new instance.
		/// </summary>
		public void FlushCache<T>() {
			caches.Remove(typeof(T));
		}

		private object Make(Type type, IDictionary<string, object> json) {
			if (json == null) return null;
			ModelizeAttribute modelize = (ModelizeAttribute)Attribute.GetCustomAttribute(type, typeof(ModelizeAttribute));
			object idValue;
			// A missing or null id gives a fresh, uncached instance each time; CreateInstance with
			// true also accepts a non-public parameterless constructor.
			if (modelize == null || !json.TryGetValue(modelize.IdField, out idValue) || idValue == null) {
				return Fill(Activator.CreateInstance(type, true), json);
			}
			// Ids compare as invariant-culture strings, so the number 42 and the string "42" hit
			// the same entry.
			string id = Convert.ToString(idValue, CultureInfo.InvariantCulture);
			Cache cache;
			if (!caches.TryGetValue(type, out cache)) {
				cache = new Cache { size = modelize.CacheSize };
				caches[type] = cache;
			}
			object model;
			if (cache.models.TryGetValue(id, out model)) {
				cache.recent.Remove(id);
			} else {
				model = Activator.CreateInstance(type, true);
				cache.models[id] = model;
			}
			// With size 2 and recent B,A, modelizing C gives C,B,A and evicts A; with size 0 the
			// new id is evicted at once, yet its instance is still filled and returned.
			cache.recent.AddFirst(id);
			while (cache.recent.Count > cache.size) {
				cache.models.Remove(cache.recent.Last.Value);
				cache.recent.RemoveLast();
			}
			return Fill(model, json);
		}

		private object Fill(object target, IDictionary<string, object> json) {
			Type type = target.GetType();
			foreach (KeyValuePair<string, object> member in json) {
				FieldInfo field = type.GetField(member.Key, BindingFlags.Instance | BindingFlags.Public);
				// Fields win over properties of the same name; names match case-sensitively, and
				// properties without a public setter are skipped.
				PropertyInfo property = field == null ? type.GetProperty(member.Key, BindingFlags.Instance | BindingFlags.Public) : null;
				if (property != null && property.GetSetMethod() == null) property = null;
				if (field == null && property == null) continue;
				Type memberType = field != null ? field.FieldType : property.PropertyType;
				object value;
				try {
					value = ConvertValue(member.Value, memberType);
				} catch (Exception) {
					logger.Warning("{0}.{1}: cannot take {2}", type.Name, member.Key, member.Value);
					continue;
				}
				if (field != null) {
					field.SetValue(target, value);
				} else {
					property.SetValue(target, value, null);
				}
			}
			return target;
		}

		private object ConvertValue(object value, Type type) {
			// Null gives 0 or false for value types and null for nullable and reference types.
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if (target.IsEnum) {
				string name = value as string;
				// Strings parse as enum names ignoring case; other values are treated as the
				// enum's number.
				return name != null ? Enum.Parse(target, name, true) : Enum.ToObject(target, value);
			}
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target)) {
				// For example a JSON number read as long fits an int field; an out-of-range value
				// throws and Fill skips the member.
				return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
			}
			IDictionary<string, object> json = value as IDictionary<string, object>;
			if (json != null) return Make(target, json);
			IList<object> items = value as IList<object>;
			if (items != null && target.IsArray) {
				Type elementType = target.GetElementType();
				Array array = Array.CreateInstance(elementType, items.Count);
				for (int i = 0; i < items.Count; i++) {
					// One unconvertible element throws, so Fill skips the whole array.
					array.SetValue(ConvertValue(items[i], elementType), i);
				}
				return array;
			}
			if (items != null && target.IsGenericType && typeof(IList).IsAssignableFrom(target)) {
				Type elementType = target.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(target);
				foreach (object item in items) {
					list.Add(ConvertValue(item, elementType));
				}
				return list;
			}
			// Reached for mismatches such as a JSON array into a non-list member.
			throw new InvalidCastException();
		}
	}
}
