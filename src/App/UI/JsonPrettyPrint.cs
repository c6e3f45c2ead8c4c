/*
 * Writes a JSON object's top-level keys to a text field as an indented block, with an optional
 * response-code header.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

namespace Fenremex.App.UI
{
    public class JsonPrettyPrint : MonoBehaviourV2
    {
        [InjectComponent("JsonTextContainer")]
        private Text jsonText;
        public void DisplayJson(JsonObject jsonObj, string resCode = null)
        {
            var prettyJson = new StringBuilder();
            if (!string.IsNullOrEmpty(resCode))
            {
                prettyJson.AppendFormat("Response Code: {0}\n", resCode);
            }
            prettyJson.AppendLine("{");
            foreach (var keyValuePair in jsonObj)
            {
                // Each value is written with its own string form, so nested objects stay on one
                // line. A null value prints as null.
                prettyJson.AppendFormat("  {0}: {1}\n", keyValuePair.Key, keyValuePair.Value ?? "null");
            }
            prettyJson.AppendLine("}");

            jsonText.text = prettyJson.ToString();
        }
    }
}
