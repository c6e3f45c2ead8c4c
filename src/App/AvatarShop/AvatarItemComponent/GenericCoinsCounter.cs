/*
 * Displays a coin amount exactly as the string given, so callers pass values that are already
 * formatted.
 */
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using Fenremex.App.AvatarShop.Models;

namespace Fenremex.App.AvatarShop.AvatarItemComponent
{
    public class GenericCoinsCounter : MonoBehaviourV2
    {
        [InjectComponent("txtCoinAmount")]
        Text txtCoins;
        
        int amount;

        public void ApplyModel(string coins)
        {
            txtCoins.text = coins;
        }
    }

}
