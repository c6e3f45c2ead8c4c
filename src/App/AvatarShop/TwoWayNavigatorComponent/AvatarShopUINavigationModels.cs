using UnityEngine;
using Fenremex.App.UI;
using Fenremex.Core.Network;


namespace Fenremex.App.AvatarShop.TwoWayNavigatorComponent
{
    public class NavigationButton
    {
        public ButtonModel model;

        public bool IsValidCommand
        {
            // Throws if model is null.
            get { return !string.IsNullOrEmpty(model.command); }
        }
    }

    public class TwoWayNavigatorModel
    {
        public int ItemsCount;
        public int ItemsPerPage;
        public string CommandOnGridShouldUpdate;

        public int PagesCount
        {
            get
            {
                // Pages are rounded up, e.g. 9 items at 4 per page gives 3 pages. ItemsPerPage
                // must be above zero.
                return Mathf.CeilToInt((float)ItemsCount / ItemsPerPage);
            }
        }
        
    }
}

namespace Fenremex.App.UI
{
    /// <summary>
    /// Grid reset model.
    /// Attributes:
    /// -IndexPrevious: Start index of the previously shown page.
    /// -IndexStart: Start index on items list.
    /// -ItemsPerPage: Items to show on the page.
    /// </summary>
    public class GridResetModel
    {
        public int IndexPrevious;
        public int IndexStart;
        public int ItemsPerPage;
    }
}
