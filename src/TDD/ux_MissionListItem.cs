/*
 * Component test for the mission list row: mission-item test models get their skin and sprite
 * resolved by name from injected tables, then pass to MissionItem.ApplyModelListItem.
 */
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Binder;
using Fenremex.Core.ZeroQ;
using Fenremex.App.User;
using Fenremex.App.Mission;
using UnityEngine;
using Fenremex.App.UI;

namespace Fenremex.TDD
{
    public class ux_MissionListItem :
    ComponentTester<MissionItemModel>
    {
        protected override string TestCaseURL
        {
            get { return "/mission/mission-item"; }
        }

        TreeNode subject;

        [Inject]
        SkinSetData skins;

        [Inject("contentIcons")]
        ImageItemList images;

        [InjectComponent("prefab_MissionListItem")]
        MissionItem item;

        private void ApplyModel(MissionItemModel model)
        {
            model.skin = skins.NameToSkin(model.skin_code);
            model.image_url_sprite = images.NameToSprite(model.image_url);
            // No override command is passed, so clicks use the default tapped topic.
            item.ApplyModelListItem(model);
        }
    }
}
