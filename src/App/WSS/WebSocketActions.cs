/*
 * Pairs the lobby action with the detailed lobby action.
 */
namespace Fenremex.App.WSS
{
	public class WebSocketActions
	{
		public WebSocketAction lobby;
		public WebSocketAction detailed_lobby;
	}
}
