/*
 * Declares callbacks for a welcome reply and an unauthorized reply.
 */
using SimpleJson;

namespace Fenremex.App.WSS
{
	public interface IWelcome
	{
        void GotWelcome ();
        void GotUnauthorized ();
	}
}
