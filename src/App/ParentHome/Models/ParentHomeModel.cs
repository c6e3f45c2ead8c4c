/*
 * Serializable data for the parent home screen, filled from JSON by ParentHomeManager. It holds a
 * flag and an array of children, each with display fields and a button model that sends the child
 * itself.
 */
using Fenremex.App.UI;
using UnityEngine;

namespace Fenremex.App.ParentHome.Models
{

	[System.Serializable]
	public class ParentHomeChildModel
	{
		/// <summary>
		/// ParentHomeManager fills this from avatar_url after deserialization.
		/// </summary>
		public Sprite avatar_url_sprite;
		public string avatar_url;
		public string display_name;
		public string report_message;
		public string href;

		public string href_type;

		public string type;

		/// <summary>
		/// Builds a new ButtonModel on every read, with this child as the source for the transition
		/// command.
		/// </summary>
		public ButtonModel ButtonModel
		{
			get
			{
				return new ButtonModel(){command= "cmd://parent-home/child-report/request/parent-to-child-transition", source= this, audioFX_clipName = "sfx://button/forward"};
			}
		}

	}

	[System.Serializable]
	public class ParentHomeModel
	{
		public bool splash_battle_enabled;
		/// <summary>
		/// Starts as an empty array rather than null, so a loop over children sees zero items when
		/// the array is never replaced.
		/// </summary>
		public ParentHomeChildModel[] children = new ParentHomeChildModel[]{};
	}

}
