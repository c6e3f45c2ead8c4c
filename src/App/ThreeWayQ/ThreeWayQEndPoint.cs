/*
 * Publishes its own transform on the endpoint register command when it wakes, so subscribers such
 * as the player manager learn where the level finishes.
 */
using Fenremex.Core.IOC;

namespace Fenremex.App.ThreeWayQ
{
	public class ThreeWayQEndPoint : MonoBehaviourV2
	{
		protected override void AfterAwake()
		{
			bus.Publish("cmd://3wayq/Endpoint/register", transform);
		}
	}
}
