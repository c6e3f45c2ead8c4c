/*
 * Shows an upsell welcome page whose header, body, image and two link targets come from a
 * WelcomeModel message. OnEnable gives the buy and more-information buttons their labels and
 * commands, and those commands open the stored URLs with Application.OpenURL. Each button's
 * container is hidden when its URL is empty; the buy container is also hidden when the model marks
 * the upsell as disabled.
 */
namespace Fenremex.App.IAP
{
    using Fenremex.App.UI;
    using Fenremex.Core.IOC;
    using UnityEngine;
    using Fenremex.Core.ZeroQ;
    using UnityEngine.UI;
    using Fenremex.Core.i18n;

    public class WelcomeScreen : MonoBehaviourV2
    {
        [Inject]
        private Babel babel;

        [Inject]
        private WelcomeManager manager;

        [InjectComponent("headerTitle")]
        private Text headerTitle;

        [InjectComponent("description")]
        private Text description;
        public Image welcomeImage;

        [InjectComponent("moreInformationButton")]
        private ActionButton moreInformationButton;
        public GameObject moreInformationButtonContainer;
        private string moreInformationUrl;

        [InjectComponent("buyButton")]
        private ActionButton buyButton;
        public GameObject buyButtonContainer;
        private string webStoreUrl;

        protected override void AfterAwake()
        {
            description.alignment = TextAnchor.UpperCenter;
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            this.buyButton.ApplyModel(new ButtonModel
            {
                command = "cmd://iap/welcome/buy",
                text = babel.GetText("Buy Fenremex")
            });

            this.moreInformationButton.ApplyModel(new ButtonModel
            {
                command = "cmd://iap/welcome/more-information",
                text = babel.GetText("More about Fenremex")
            });
        }

        [Subscribe("model://current/welcome-with-image")]
        public void OnTextDownloaded(WelcomeModel response)
        {
            headerTitle.text = response.upsell_label;
            description.text = response.upsell_body;
            welcomeImage.sprite = response.upsell_image_url_sprite;
            this.moreInformationUrl = response.about_url;
            this.webStoreUrl = response.upsell_url;

            bool disableBuyButton = false;

            // For example, a non-empty upsell_url with upsell_disabled set to true still hides the
            // buy button.
            disableBuyButton = response.upsell_disabled || string.IsNullOrEmpty(webStoreUrl);

            // Hiding a container keeps its button from being pressed with an empty URL.
            moreInformationButtonContainer.SetActive(!string.IsNullOrEmpty(moreInformationUrl));
            buyButtonContainer.SetActive(!disableBuyButton);            
        }

        [Subscribe("cmd://iap/welcome/more-information")]
        public void WhenMoreInformation()
        {
            Application.OpenURL(this.moreInformationUrl);
        }

        [Subscribe("cmd://iap/welcome/buy")]
        public void WhenStoreBuy()
        {
            Application.OpenURL(this.webStoreUrl);
        }
    }
}
