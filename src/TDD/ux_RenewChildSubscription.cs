/*
 * Component tester whose test case URL is /v1/me. It gives each child user the Inspector sprite as
 * its avatar and publishes the user as the current child user, which the renew screen subscribes
 * to.
 */
using Fenremex.App.IAP;
using Fenremex.App.User;
using Fenremex.App.UI;
using Fenremex.Core.i18n;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using SimpleJson;

namespace Fenremex.TDD
{
	public class ux_RenewChildSubscription : ComponentTester<ChildUser>
	{
		[InjectComponent("RenewChildSubscription")]
		RenewChildSubscription renewChildSubscription;
		[Inject]
		Babel babel;

		public Sprite sprite;

		private ChildUser currentChildUser;

		protected override string TestCaseURL { get { return "/v1/me"; } }

		private void ApplyModel(ChildUser model) {
			model.avatar_url_sprite = sprite;
			bus.Publish("model://current/child-user", model);
		}
	}
}
