/*
 * Gives the landing screen's login, guest login and about buttons their localized labels and
 * commands once, in AfterAwake.
 */
namespace Fenremex.App.Landing
{
    using Fenremex.App.UI;
    using Fenremex.Core.IOC;
    using Fenremex.Core.i18n;

    public class LandingScreen : MonoBehaviourV2
    {
        [Inject]
        private Babel babel;

        [InjectComponent("loginButton")]
        private ActionButton loginButton;

        [InjectComponent("guestButton")]
        private ActionButton guestButton;

        [InjectComponent("aboutButton")]
        private LabelButton aboutButton;

        protected override void AfterAwake()
        {
            // Labels are set once at wake, not on each enable.
            var login = babel.GetText("Login");

            // Login
            loginButton.ApplyModel(new ButtonModel
            {
                command = "cmd://landing/user/login",
                text = login
            });

            // Guest
            var guestLogin = babel.GetText("Login as Guest");
            guestButton.ApplyModel(new ButtonModel
            {
                command = "cmd://landing/guest/login",
                text = guestLogin
            });

            // About
            var signupText = babel.GetText("About Fenremex");
            var model = new ButtonModel
            {
                command = "cmd://landing/about-fenremex",
                text = signupText
            };
            // The about button is a LabelButton rather than an ActionButton, but it takes the same
            // ButtonModel.
            aboutButton.ApplyModel(model);
        }

        public void WhenAboutFenremex()
        {
        }
    }
}
