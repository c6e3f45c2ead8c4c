/*
 * Fills account tile views from a model. AccountTile.ApplyModel(AccountTileModel) writes the
 * user's avatar, names and status, then builds both action buttons with the orange skin and
 * forward sound. For a child tile it shows or hides the expired warning, the action rows and their
 * divider lines from the model's flags; for a parent tile it only hides the warning. The ChildUser
 * overload writes the same texts from the child's membership and hides the actions, dividers and
 * warning. SimplifiedAccountTile writes only the avatar and texts from a ChildUser.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.Core.Utils;
using Fenremex.App.UI;
using Fenremex.App.User;

using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.IAP
{
	public class AccountTile : MonoBehaviourV2
	{
		//Inject section
		[Inject]
		private Babel babel = null;

		//UI controller section
		[InjectComponent("Avatar")]
		private UserAvatar avatar = null;		

		[InjectComponent("NameSurname")]
		Text nameSurname = null;	
		/// <summary>
		/// Bound to the same NameSurname object as the Text above, so ApplyModel can reset that
		/// object's skin as well as write its text.
		/// </summary>
		[InjectComponent("NameSurname")]
		SkinableTextController nameSurnameSkinableComponent = null;

		[InjectComponent("Nickname")]
		Text nickname = null;	

		[InjectComponent("Status")]
		Text status = null;	

		[InjectComponent("LoginToWebAccount")]
		LabelButton action1Button = null;	

		[InjectComponent("Logout")]
		LabelButton action2Button = null;	

		public SkinModel OrangeSkin;

		public GameObject expiredWarning;

		public GameObject action2DivisionLine = null;

		public GameObject action1DivisionLine = null;

		public void ApplyModel(AccountTileModel model)
		{			
			// Runs before the null check, so the name skin is reapplied even when model.user is
			// null.
			nameSurnameSkinableComponent.ApplySkin(null, true);
			// With a null user, the avatar and texts keep their previous values, but both buttons
			// are still rebuilt below.
			if (model.user != null) 
			{
				// A null sprite leaves the previous avatar in place.
				if (model.user.avatar_url_sprite != null)
					avatar.ApplyModel(model.user.avatar_url_sprite);
				nameSurname.text = model.user.display_name;
				nickname.text = model.user.username;
				status.text = model.status;
			}
			// Each button gets its url as the command and the source object as its payload. On the
			// parent tile built by ParentAccountScreenManager, action2Source stays null.
			action1Button.ApplyModel(new ButtonModel(){command=model.action1Url, text=model.action1Text, skin=OrangeSkin,source=model.action1Source,  audioFX_clipName = "sfx://button/forward"});
			action2Button.ApplyModel(new ButtonModel(){command=model.action2Url, text=model.action2Text, skin=OrangeSkin,source=model.action2Source,  audioFX_clipName = "sfx://button/forward"});

			// Only child tiles toggle the action rows. A parent tile keeps whatever visibility its
			// buttons and dividers already had.
			if (model.isChild == true)
			{
				expiredWarning.SetActive(model.isExpired);
				if (model.isExpired)
				{
					status.color = model.expiredColor;
				}
				// An expired child loses the login action: its divider, its button and the
				// button's parent are all hidden. Example: isExpired true hides all three and
				// shows expiredWarning.
				action1DivisionLine.gameObject.SetActive(!model.isExpired);
				action1Button.gameObject.SetActive(!model.isExpired);
				action1Button.transform.parent.gameObject.SetActive(!model.isExpired);
				// The renew row follows action2TextVisible alone, whatever the expiry state.
				action2DivisionLine.SetActive(model.action2TextVisible);
				action2Button.gameObject.SetActive(model.action2TextVisible);
				action2Button.transform.parent.gameObject.SetActive(model.action2TextVisible);
		
			}
			else 
			{
				expiredWarning.SetActive(false);
			}
		}

		/// <summary>
		/// Display-only child view. The status comes from user.membership, and both buttons, both
		/// dividers and the warning are hidden. The buttons' parent objects keep their current
		/// state.
		/// </summary>
		public void ApplyModel(ChildUser user)
		{	
			if (user.avatar_url_sprite != null)
			avatar.ApplyModel(user.avatar_url_sprite);
			nameSurname.text = user.display_name;
			nickname.text = user.username;
			status.text = user.membership.status;
			action1Button.gameObject.SetActive(false);
			action2Button.gameObject.SetActive(false);
			expiredWarning.gameObject.SetActive(false);
			action2DivisionLine.gameObject.SetActive (false);
			action1DivisionLine.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// Data for one AccountTile. ParentAccountScreenManager builds one per account, and
	/// AccountTile.ApplyModel reads it.
	/// </summary>
	public class AccountTileModel
	{
		public BaseUser user;

		public string status;

		public string action1Text;

		public string action1Url;
		public string action2Text;
		public string action2Url;	

		/// <summary>
		/// Tint applied to the status text of expired child tiles.
		/// </summary>
		public Color expiredColor = new Color32(185,208,213,255);

		/// <summary>
		/// Passed as the first button's source. The manager puts either a sign-in url or a
		/// ChildUser here.
		/// </summary>
		public object action1Source;

		public object action2Source;

		public bool isChild = false;

		public bool isExpired = false;

		/// <summary>
		/// Visibility of the second action row on child tiles. It defaults to false.
		/// </summary>
		public bool action2TextVisible;
	}


	/// <summary>
	/// Lighter tile that shows only a child's avatar, names and membership status, with no actions.
	/// </summary>
	public class SimplifiedAccountTile : MonoBehaviourV2
	{
		//Inject section
		[Inject]
		private Babel babel = null;

		//UI controller section
		[InjectComponent("Avatar")]
		private UserAvatar avatar = null;

		[InjectComponent("NameSurname")]
		Text nameSurname = null;

		[InjectComponent("Nickname")]
		Text nickname = null;

		[InjectComponent("Status")]
		Text status = null;

		public void ApplyModel(ChildUser user)
		{
			if (user.avatar_url_sprite != null)
				avatar.ApplyModel(user.avatar_url_sprite);
			nameSurname.text = user.display_name;
			nickname.text = user.username;
			status.text = user.membership.status;
		}
	}

}
