/*
 * Holds a node id with its subscribe and unsubscribe strings.
 */
namespace Fenremex.App.WSS
{
	public class WebSocketAction
	{
		public string node_id;
		public string sub;
		public string unsub;
	}
}
