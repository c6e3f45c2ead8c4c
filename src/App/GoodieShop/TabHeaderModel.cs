/*
 * Carries a tab's label, its toggle group and the command published when the tab is selected.
 */
using UnityEngine.UI;

namespace Fenremex.App.GoodieShop
{
    public class TabHeaderModel
    {
        public ToggleGroup toggleGroup;
        public string txt;
        public string cmd;
    }
}
