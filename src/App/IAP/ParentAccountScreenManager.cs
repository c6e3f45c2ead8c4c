/*
 * Builds the tile models for the parent account overview and publishes them on the bus. A
 * ParentUser from the current-user message is stored, and PrepareModel runs again whenever a child
 * account is created or renewed. Each run rebuilds the whole list: one parent tile, then one tile
 * per child in parent.children order. The same List instance is cleared and reused each time. The
 * class also opens the url given with the web-login command, and turns a child renew command into
 * a current-child-user message.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Unitab;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Network;
using Fenremex.App.User;
using Fenremex.App.IAP;
using Fenremex.App.Login;
using Fenremex.App.ProfileSettings;
using SimpleJson;


namespace Fenremex.App.IAP
{
	[Singleton("Parent")]
	public class ParentAccountScreenManager
	{
		private Bus bus = null;
		
		private Babel babel = null;
		private bool isAndroid;
		internal ParentUser parent;
		
		/// <summary>
		/// Registers with the bus so the Subscribe methods receive messages. isAndroid is set to
		/// true here and nowhere else in this class, which routes every renew action to web login
		/// in PrepareModel.
		/// </summary>
		[Inject]
		public ParentAccountScreenManager(Bus bus, Babel babel,ILoginManager loginManager)
		{
			this.models = new List<AccountTileModel> ();
			this.bus = bus;
			this.babel = babel;
			this.isAndroid = true;
			this.bus.Register (this);

		}

		/// <summary>
		/// Published by reference, so receivers hold the same list that the next PrepareModel
		/// clears and refills.
		/// </summary>
		public List<AccountTileModel> models{ get; private set;}

		/// <summary>
		/// Non-parent users are ignored, and the previous parent and models stay in place.
		/// </summary>
		[ZeroQ.Subscribe("model://current/user/changed")]
		public void OnCurrentUser(BaseUser parent)
		{
			var _parent = parent as ParentUser;
			if (_parent == null)
			{
				return;
			}
			this.parent = _parent;
			this.PrepareModel ();
		}


		/// <summary>
		/// Rebuilds from the parent stored by OnCurrentUser; the child argument is not read.
		/// </summary>
		[ZeroQ.Subscribe("model://child-account/created")]
		public void WhenChildAccountCreated(ChildUser child)
		{ 
			this.PrepareModel(); 
		}

		
		/// <summary>
		/// Publishes the selected child as the current child user. Tiles route here only when
		/// isAndroid is false.
		/// </summary>
		[ZeroQ.Subscribe("cmd://parent/account-overview/child/renew")]
		public void OnChildSelected(ChildUser child)
		{
			this.bus.Publish ("model://current/child-user", child);
		}


		
		[ZeroQ.Subscribe("model://child-account/renewed")]
		public void OnChildRenewed(ChildUser child)
		{
			this.PrepareModel ();
		}

		private void PrepareModel()
		{			
			models.Clear();

			//prepare the first tile for the parent 
			AccountTileModel firstTile = new AccountTileModel ();
			firstTile.user = parent;
			firstTile.status = babel.GetText ("Parent");
			firstTile.isChild = false;
			firstTile.action1Text = babel.GetText ("Login to web account");
			firstTile.action1Url = "cmd://parent/web-login";
			firstTile.action1Source = parent.signin_url;
			firstTile.action2Text = babel.GetText ("Logout");
			firstTile.action2Url = "cmd://user/logout";
	
			this.models.Add (firstTile);


			//loop and parpare the tiles for childs

			for (int i = 0; i < this.parent.children.Count; i++) 
			{
				ChildUser user = parent.children [i];
				AccountTileModel tileModel = new AccountTileModel ();
				tileModel.user = user;
				tileModel.status = user.membership.status;
				tileModel.isChild = true;
				// The label is babel's "Login as" text, a space, and the child's display name.
				tileModel.action1Text = babel.GetText("Login as")+" "+user.display_name;
				tileModel.action1Url = "cmd://parent/account-overview/child/login";
				tileModel.action1Source = user;
				tileModel.action2Text = babel.GetText("Renew subscription");
				// With isAndroid true, renew opens the web login with the parent's signin_url.
				// Otherwise it sends the child to the renew command.
				tileModel.action2Url =  isAndroid == true ? "cmd://parent/web-login" : "cmd://parent/account-overview/child/renew";
				tileModel.action2Source = isAndroid == true ? parent.signin_url : user;
				tileModel.isExpired = user.membership.is_expired;
				// True only for the parent's own child who is not on auto-renew. Example:
				// is_own_child true and is_auto_renew false gives true; an auto-renewing child, or
				// another parent's child, gives false.
				tileModel.action2TextVisible = !(user.membership.is_auto_renew || !user.is_own_child);
				this.models.Add (tileModel);

			}

			// ParentAccountScreen redraws from this list when the message arrives.
			this.bus.Publish ("model://parent-account/overview/updated", this.models);
		}


		/// <summary>
		/// Hands the url taken from the button's source to Application.OpenURL.
		/// </summary>
		[ZeroQ.Subscribe("cmd://parent/web-login")]
		public void WhenWebLogin(string url)
		{
			Application.OpenURL (url);
	
		}

	}
}
