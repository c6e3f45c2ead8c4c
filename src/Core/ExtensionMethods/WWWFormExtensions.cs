using System.Collections.Generic;
using UnityEngine;

namespace Fenremex.Core.ExtensionMethods
{
	public static class WWWFormExtensions
	{
		/// <summary>
		/// A null value is sent as an empty field.
		/// </summary>
		public static void AddFields(this WWWForm form, Dictionary<string, string> fields)
		{
			foreach (KeyValuePair<string, string> pair in fields)
				form.AddField(pair.Key, pair.Value ?? string.Empty);
		}
	}
}
