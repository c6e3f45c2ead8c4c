/*
 * Component test for the featured mission panel: each mission-item test model gets its skin and
 * sprite looked up by name from injected tables, then goes through MissionItem.ApplyModelPanel.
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
    public class ux_FeaturedMissionPanel :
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

        [InjectComponent("prefab_FeaturedMissionPanel")]
        MissionItem item;

        private void ApplyModel(MissionItemModel model)
        {
            // Resolved before applying because MissionItem reads model.skin and image_url_sprite
            // directly.
            model.skin = skins.NameToSkin(model.skin_code);
            model.image_url_sprite = images.NameToSprite(model.image_url);
            item.ApplyModelPanel(model);
        }
    }
}
