/*
 * UX test harness holding a testable item list and an injected ParentAccountScreen. AfterAwake is
 * overridden with an empty body, so the base AfterAwake does not run and nothing is fed to the
 * screen.
 */
using UnityEngine;

using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.i18n;
using Fenremex.Core.Unitab;
using Fenremex.Core.Utils;

using Fenremex.App.IAP;
using Fenremex.App.Purchasing;
using Fenremex.App.User;
using Fenremex.App.ProfileSettings;
using SimpleJson;
using Fenremex.App.Login;

namespace Fenremex.TDD.UX
{
	public class ux_ParentAccountScreen : MonoBehaviourV2
	{

		//ux section
		public TestableItemList users;

		//UI controller section
		[InjectComponent("ParentAccountScreen")]
		private ParentAccountScreen screen = null;


		
		protected override void AfterAwake()
		{
		}
	}
}
