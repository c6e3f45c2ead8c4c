/*
 * Binds one shop tab: a centered label, a place in a toggle group, and a command published when
 * the tab is turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.i18n;
using Fenremex.App.GoodieShop;

namespace Fenremex.App.AvatarShop
{
    public class TabHeader : MonoBehaviourV2
    {
        [InjectComponent("txt")]
        Text text;

        public Toggle toggle;
        string command;

        public void ApplyModel(TabHeaderModel model)
        {
            this.text.text = model.txt;
            this.text.alignment = TextAnchor.MiddleCenter;

            this.toggle.group = model.toggleGroup;
            this.command = model.cmd;

            this.toggle.onValueChanged
                .AddListener(WhenValueChanged);
        }

        /// <summary>
        /// Only the switch to on publishes, so the tab the group turns off stays silent.
        /// </summary>
        public void WhenValueChanged(bool value)
        {
            if (value)
                this.bus.Publish(this.command);
        }
    }
}
