/*
 * Helpers for dictionaries: a copy in which each non-null value is cloned, and a lookup that
 * returns the caller's default for a missing key.
 */
using System;
using System.Collections.Generic;

namespace Fenremex.Core.ExtensionMethods
{
	public static class DictionaryExtensions
	{
		/// <summary>
		/// A new dictionary with the same keys and a clone of each value.
		/// </summary>
		public static Dictionary<TKey, TValue> CloneDictionaryCloningValues<TKey, TValue>(this Dictionary<TKey, TValue> original) where TValue : ICloneable
		{
			// Passing original.Comparer keeps key matching the same, so case-insensitive keys stay
			// case-insensitive in the copy.
			Dictionary<TKey, TValue> clone = new Dictionary<TKey, TValue>(original.Count, original.Comparer);
			foreach (KeyValuePair<TKey, TValue> pair in original)
				clone.Add(pair.Key, pair.Value == null ? pair.Value : (TValue)pair.Value.Clone());
			return clone;
		}

		public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue defaultValue)
		{
			TValue value;
			return dict.TryGetValue(key, out value) ? value : defaultValue;
		}
	}
}
