/*
 * Renders the parent account overview. On each overview-updated message it resolves one
 * AccountTile per model from the ListBuilder, by index, and applies that model. The back button
 * shows only when there is more than one tile. The add-child button shows only when the list holds
 * the parent tile alone, and it sends the parent's signin_url with the web-login command.
 */
using System.Collections.Generic;

using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Unitab;
using Fenremex.Core.i18n;
using Fenremex.Core.Utils;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;

using Fenremex.App.IAP;
using Fenremex.App.User;
using Fenremex.App.UI;

using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.Login;
using UnityEngine.EventSystems;

//Screen to display all the parents account

namespace Fenremex.App.IAP
{
	public class ParentAccountScreen : MonoBehaviourV2
	{

		[Inject]
		private Babel babel = null;

		[Inject]
		private ParentAccountScreenManager manager = null;

		[InjectComponent("headerTitle")]
		Text headerTitle = null;

		[InjectComponent("AccountTiles")]
		ListBuilder accountTilesBuilder = null;

		[InjectComponent("AddChildButton")]
		ActionButton addChild = null;

		public GameObject backButtonHolder;

		/// <summary>
		/// models[0] is the parent tile and the rest are children, as ParentAccountScreenManager
		/// builds them, so a Count of 1 means no children. Example: 3 models make the back button
		/// visible and hide add-child.
		/// </summary>
		[ZeroQ.Subscribe("model://parent-account/overview/updated")]
		public void ApplyModel(List<AccountTileModel> models)
		{
			this.headerTitle.text = this.babel.GetText("Your Accounts");
			for (int i=0;i< models.Count;i++)
			{
				AccountTile tile = this.accountTilesBuilder.Resolve<AccountTile>(i);
				tile.ApplyModel(models[i]);
			}
			bool backEnabled = models.Count > 1;
			this.backButtonHolder.SetActive (backEnabled);
			if (models.Count == 1) 
			{
				this.addChild.gameObject.SetActive (true);
				// Reads manager.parent, which is set only after a ParentUser has arrived on the
				// current-user message.
				this.addChild.ApplyModel (new ButtonModel (){ command = "cmd://parent/web-login", source = this.manager.parent.signin_url, text = this.babel.GetText ("Add child") });
			} 
			else 
			{
				this.addChild.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// Lets other code set the back button's visibility directly. The next ApplyModel sets it
		/// again from the model count.
		/// </summary>
		public void SetBackEnabled(bool enabled)
		{
			this.backButtonHolder.SetActive (enabled);
		}
	}

}
