/*
 * Demo harness for the avatar purchase dialog. When the login manager reports ready, it logs in a
 * fixed test user and builds one sample avatar item that costs 40000 coins. After that, each press
 * of R rewrites the logged-in child's coin balance, announces the change on the bus and passes the
 * same item to the dialog. The presses alternate between an affordable case and an unaffordable
 * one.
 */
using Fenremex.App.AvatarShop.Models;
using Fenremex.App.GoodieShop;
using Fenremex.App.User;
using Fenremex.Core.Audio;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Serializing;
using Fenremex.Core.ZeroQ;
using Fenremex.TDD;
using UnityEngine;

namespace Fenremex.App.AvatarShop.Example {
    public class ux_AvatarBuyDialoguePopup : MonoBehaviourV2 {
        [InjectComponent("dialoguePopup")]
        AvatarBuyDialoguePopup dialoguePopup;
        [Inject]
        ShopManager shopManager;
        AvatarItemModel avatarItemModel;

        public UserAvatarModelSet imagesSet;

        int i;

        [Inject]
        Fenremex.App.Login.ILoginManager loginManager;

        #region LoginManager
        [Subscribe("model://login-manager/updated")]
        public void LoginManagerReady() {
            loginManager.LoginUser("demo-child", "<password>");
			// The sample item is only created here, so pressing R before login completes hands a
			// null model to the dialog. imagesSet must contain at least one avatar item.
			avatarItemModel=new AvatarItemModel{Sprite=imagesSet.avatarItems[0].sprite, HasCoins = true, IsClickable = false,cost =40000,formatted_cost ="40.000",id ="1",image_url = "image_url",required_level = "1",status = "available",type = "AvatarItem"};
        }
        #endregion
        void TestNotEnoughCoins(AvatarItemModel avatarItemModel) {

            shopManager.LoggedInChild.total_coins = 9000;
            // The balance is published before ApplyModel, so subscribers already see 9000 coins,
            // below the 40000 cost, when the dialog renders.
            bus.Publish("model://current/user/data/change", shopManager.LoggedInChild);
            dialoguePopup.ApplyModel(avatarItemModel);
        }

        void TestEnoughCoins(AvatarItemModel avatarItemModel) {
            shopManager.LoggedInChild.total_coins = 1000000;
            bus.Publish("model://current/user/data/change", shopManager.LoggedInChild);
            dialoguePopup.ApplyModel(avatarItemModel);
        }

        void Update() {
            if (Input.GetKeyDown(KeyCode.R)) {
                // The counter starts at 0. The first press makes it 1 and takes the enough-coins
                // branch, the second makes it 2 and the not-enough branch, and so on.
                i++;
                if (i % 2 == 0) {
                    TestNotEnoughCoins(avatarItemModel);
                }
                else {
                    TestEnoughCoins(avatarItemModel);
                }
            }
        }
    }
}
