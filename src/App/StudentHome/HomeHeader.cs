/*
 * Shows the current user's total XP, XP level and coins, starting from 0, 1 and 0 until a user
 * message arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.User;

namespace Fenremex.App.StudentHome
{
	public class HomeHeader : MonoBehaviourV2 
    {
        [InjectComponent("totalXP")]
        Text totalXP;

        [InjectComponent("totalCoins")]
        Text totalCoins;

        [InjectComponent("xpLevel")]
        Text xpLevel;

        protected override void AfterAwake()
        {
            totalXP.text = "0";
            xpLevel.text = "1";
            totalCoins.text = "0";
        }

        [Subscribe("model://current/user/changed")]
        public void WhenCurrentUserChanged(BaseUser user)
        {
            totalXP.text = user.formatted_total_xp;
            xpLevel.text = user.formatted_xp_level;
            totalCoins.text = user.formatted_total_coins;
        }

        [Subscribe("model://current/user/data/changed")]
        public void OnCurrentUserDataChanged(BaseUser user)
        {
            // A null user leaves the current text unchanged.
            if (user == null)
                return;
            
            totalXP.text = user.formatted_total_xp;
            xpLevel.text = user.formatted_xp_level;
            totalCoins.text = user.formatted_total_coins;
        }
    }
}
