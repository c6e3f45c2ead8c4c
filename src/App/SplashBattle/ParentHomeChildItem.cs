/*
 * Displays one child entry on the parent home: avatar sprite, display name and report message. The
 * command button gets the child's ButtonModel, which sends the child model with the
 * parent-to-child transition command.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App.UI;
using Fenremex.Core.i18n;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.ParentHome.Models;
using Fenremex.Core.Logging;

namespace Fenremex.App.SplashBattle
{
	public class ParentHomeChildItem : MonoBehaviourV2
	{
		[InjectComponent("avatar")]
		private UserAvatar avatar = null;
		
		[InjectComponent("firstName")]
		Text firstName = null;

		[InjectComponent("discription")]
		Text discription = null;

		public SkinnableCommandButton commandButton;

		/// <summary>
		/// Unlike AccountTile, this applies the avatar even when avatar_url_sprite is null.
		/// </summary>
		public void ApplyModel(ParentHomeChildModel model)
		{
			avatar.ApplyModel(model.avatar_url_sprite);
			firstName.text = model.display_name;
			discription.text = model.report_message;
			commandButton.ApplyModel(model.ButtonModel);
		}

	}

}
