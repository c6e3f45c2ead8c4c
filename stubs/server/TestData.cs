// Stand-in server: the mock server's test data for the maker's component scenes, one file under data/comp a scene's test-case url.
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace Fenremex.Server {

	public static class TestData {

		public static void Register(GameServer server, string dataDirectory) {
			string folder = Path.Combine(dataDirectory, "comp");
			Dictionary<string, JsonNode> cases = new Dictionary<string, JsonNode>();
			if (Directory.Exists(folder)) {
				foreach (string file in Directory.GetFiles(folder, "*.json", SearchOption.AllDirectories)) {
					string url = Path.ChangeExtension(Path.GetRelativePath(folder, file), null).Replace(Path.DirectorySeparatorChar, '/');
					cases["/comp/" + url] = JsonNode.Parse(File.ReadAllText(file));
				}
			}
			server.Map("GET", "/comp/.+", Access.Open, call => {
				JsonNode body;
				if (!cases.TryGetValue(call.Path, out body)) throw new Refusal(404, "NotFound", "no test data at " + call.Path);
				call.Reply(body.DeepClone());
			});
		}
	}
}
