/*
 * The current user's profile screen. After Awake it fills the logout label, a version line and a
 * debug button. Each user-changed message refills the title, the XP level, XP and coin badges, and
 * the avatar. Logout works by publishing bus commands rather than acting directly.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.App;
using Fenremex.App.User;
using Fenremex.App.UI;
using Fenremex.Core.AssetPacker;
using Fenremex.Core;
using Fenremex.Core.UnityGUI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.i18n;
using Fenremex.Core.Preference;
using Fenremex.App.AvatarShop.AvatarItemComponent;


namespace Fenremex.App.ProfileChild {
  public class ProfileChildScreen : MonoBehaviourV2, IWorkflowScreen {
    [Inject]
    private Babel babel;
    [Inject]
    private IConfiguration config;

    [InjectComponent("debugButton")]
    private ActionButton debugButton;

    [InjectComponent("logoutText")]
    private Text logoutText;

    [InjectComponent("versionText")]
    private Text versionText;

    [InjectComponent("profileTitle")]
    private Text profileTitle;

    [InjectComponent("badgeXpLevel")]
    private Text badgeXpLevel;

    [InjectComponent("badgeXpText")]
    private Text badgeXpText;

    [InjectComponent("badgeCoinsText")]
    private Text badgeCoinsText;

    [InjectComponent("avatarItemProfile")]
    private AvatarItemProfile avatarItemProfile;

    private BaseUser user;

    /// <summary>
    /// Nothing to do when navigating back.
    /// </summary>
    void IWorkflowScreen.WhenBack() {

    }

    string IWorkflowScreen.GetPreferredTransition() {
      return "WipeOutToBottom"; 
    }


    [ZeroQ.Subscribe ("model://current/user/changed")]
    public void  WhenCurrentUserChanged(BaseUser user) {
      // The parameter and the stored field are the same object, so every label below reads the
      // same user.
      this.user = user;

      this.profileTitle.text = babel. GetText("Profile");

      // Each badge label is centred after its text is set.
      this.badgeXpLevel. text = this.user.xp_level. ToString();
      this.badgeXpLevel. alignment = TextAnchor.MiddleCenter;

      this.badgeXpText. text = this.user.formatted_total_xp;
      this.badgeXpText. alignment = TextAnchor.MiddleCenter;

      this.badgeCoinsText. text = this.user.formatted_total_coins;
      this.badgeCoinsText. alignment = TextAnchor.MiddleCenter;

      this. avatarItemProfile. ApplyModel(
        user. avatar_url_sprite, 
        user. display_name
      ); 
    }

    protected override void AfterAwake() {
      this.logoutText.text = this.babel.GetText("Logout");
      // Gives "ver. sV(B)" on staging and "ver. V(B)" otherwise, for Version V and BuildNumber B.
      this.versionText.text = string.Format("ver. {0}{1}({2})", this.config.IsStaging ? "s" : string.Empty, this.config.Version, this.config.BuildNumber);
      // The button gets the command string it will carry and a translated label.
      this.debugButton.ApplyModel(new ButtonModel
        {
          command = "cmd://debug-screen/tapped",
          text = this.babel.GetText("Debug")
        });
    }

    public void WhenLogoutClicked() {
      // Pauses the music first, then requests logout, as two bus messages in that order.
      this.bus.Publish("cmd://music/pause");
      this.bus.Publish("cmd://user/logout");
    }

  }
}
