using System;
using System.Collections.Generic;
using System.Globalization;
using SimpleJson;

namespace Fenremex.Core.ExtensionMethods
{
	public static class JsonObjectExtensions
	{
		/// <summary>
		/// Makes every action under "actions" carry "parameters" as an object of strings, so it
		/// reads as an ApiAction: a missing, null or non-object value (such as an empty array)
		/// becomes an empty object, and numbers, booleans and nested values become their JSON text.
		/// </summary>
		public static void FixActionParameters(this JsonObject json)
		{
			object actions;
			if (!json.TryGetValue("actions", out actions) || !(actions is JsonObject))
				return;

			foreach (object value in ((JsonObject)actions).Values) {
				JsonObject action = value as JsonObject;
				if (action == null)
					continue;

				object parameters;
				action.TryGetValue("parameters", out parameters);
				JsonObject fixedParameters = new JsonObject();
				if (parameters is JsonObject) {
					foreach (KeyValuePair<string, object> pair in (JsonObject)parameters)
						fixedParameters[pair.Key] = ParameterText(pair.Value);
				}
				action["parameters"] = fixedParameters;
			}
		}

		private static string ParameterText(object value)
		{
			if (value == null)
				return string.Empty;
			if (value is string)
				return (string)value;
			if (value is bool)
				return (bool)value ? "true" : "false";
			if (value is IConvertible)
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			return SimpleJSON.SerializeObject(value);
		}
	}
}
