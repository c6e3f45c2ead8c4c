/*
 * Holds a message text and a response code defaulting to -1.
 */
namespace Fenremex.App.WSS
{
	public class ControlMessage
	{
		public string msg;
		public int resp_code = -1;
	}

}
