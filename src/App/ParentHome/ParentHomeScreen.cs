/*
 * Parent home screen that sets its header to babel's "Welcome" text every time it is enabled,
 * after the base class OnEnable has run.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC.Builder;

using Fenremex.App.Login;
using Fenremex.App.ParentHome.Models;

using Fenremex.Core.Logging;
using Fenremex.App.User;

namespace Fenremex.App.ParentHome
{
	public class ParentHomeScreen : MonoBehaviourV2 
	{
		[Inject]
		private Babel babel = null;

		[InjectComponent("txtHeaderTitle")]

		private Text txtHeaderTitle = null;

		[Inject]
		private ParentHomeManager managerParentHome = null;


		protected override void OnEnable()
		{
			base.OnEnable();

			this.txtHeaderTitle.text = this.babel.GetText("Welcome");
		}


	}
}
