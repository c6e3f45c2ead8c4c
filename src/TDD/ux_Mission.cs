/*
 * A component tester for a mission item. ApplyModel resolves the skin and image sprite from their
 * codes, then publishes a fixed subject and the mission model on the bus.
 */
using Fenremex.App;
using Fenremex.App.UI;
using Fenremex.App.Mission;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.TDD
{
	public class ux_Mission : ComponentTester<MissionItemModel>
	{
		TreeNode subject;

		[Inject]
		SkinSetData skins;

		[Inject("contentIcons")]
		ImageItemList images;

		protected override string TestCaseURL
		{
			get
			{ return "/mission/mission-item"; }
		}

		private void ApplyModel(MissionItemModel model)
		{
			model.skin = skins.NameToSkin(model.skin_code);
			model.image_url_sprite = images.NameToSprite(model.image_url);

			bus.Publish("model://current/subject", new TreeNode { title = "Taal" });
			bus.Publish("model://current/mission", model);
		}

	}

}
