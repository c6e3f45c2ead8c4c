/*
 * Shows a subscription product's header, price and description, a terms sentence with inline link
 * buttons, and a buy or renew button. That button is usable only while the accept-terms toggle is
 * on. A parent calls ApplyModel with a ProductInfo to fill the texts and choose the button
 * command. AfterAwake and OnEnable check whether a product has already been applied so they don't
 * overwrite it. On each enable, a coroutine clears the terms paragraph, waits for the end of the
 * frame, then parses the localized sentence into label and link objects.
 */
namespace Fenremex.App.IAP
{
    using Fenremex.App.UI;
    using Fenremex.Core.IOC;
    using System.Text;
    using UnityEngine;
    using UnityEngine.UI;
    using System.Collections;
    using Fenremex.Core.i18n;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Fenremex.App.UI.Paragraph;
    using System.Linq;
    using System;

    public class SubscriptionInfoBlock : MonoBehaviourV2
    {
        [Inject]
        private Babel babel;

        [Inject]
        private IExternalShopManager externalShopManager;

        [InjectComponent("SubscriptionHeaderText")]
        private Text subscriptionHeaderText;

        [InjectComponent("PriceInfoText")]
        private Text priceInfoText;

        [InjectComponent("PriceInfoText")]
        private SkinableTextController priceInfoTextSkinable;

        [InjectComponent("SubscriptionInfoText")]
        private Text subscriptionInfoText;

        [InjectComponent("BuyButton")]
        private ActionButton buyButton;

        [InjectComponent("BuyButton")]
        private GenericButton buyButtonGenericPart;

        [InjectComponent("TermsAndConditions")]
        private FastContextualParagraphCreator termsAndConditionsParagraph;
        /// <summary>
        /// Set in the inspector; its value-changed event is hooked in OnEnable and drives
        /// ValidateForm.
        /// </summary>
        public Toggle acceptTermsToggle;

        /// <summary>
        /// Prefabs cloned for each plain word of the terms sentence and for each link.
        /// </summary>
        public Text textPrefab;
        public LabelButton labelButtonPrefab;

        /// <summary>
        /// Null until ApplyModel runs; AfterAwake and OnEnable use it to tell whether a product is
        /// already shown.
        /// </summary>
        private ProductInfo productInfo;

        protected override void AfterAwake()
        {
            // The screen around this block wakes first and may already have applied its product.
            if (productInfo != null) return;

            // Set the Initial Texts to empty.
            priceInfoText.text = string.Empty;
            subscriptionInfoText.text = string.Empty;
            subscriptionHeaderText.text = string.Empty;
        }

        protected override void OnEnable()
        {
            // Disable button by default.
            this.buyButton.enabled = false;
            this.buyButtonGenericPart.interactable = false;

            // With no product yet, the button gets the Buy Now label but no command.
            if (productInfo == null)
            {
                this.buyButton.ApplyModel(new ButtonModel
                {
                    text = babel.GetText("Buy Now")
                });
            }

            // Handle toggle events.
            acceptTermsToggle.onValueChanged.AddListener(OnToggleValueChanged);
            ValidateForm();

            // A fresh rebuild runs on each enable; Clean at the start of the coroutine removes the
            // previous items.
            StartCoroutine(TermsAndConditionsFill());
        }

        public void ApplyModel(ProductInfo productInfo, bool renewing)
        {
            priceInfoTextSkinable.ApplySkin(null, true);

            this.buyButton.ApplyModel(new ButtonModel
            {
                command = renewing ? "cmd://iap/shop/renew" : "cmd://iap/shop/buy",
                text = babel.GetText(renewing ? "Renew Now" : "Buy Now")
            });

            subscriptionHeaderText.text = babel.GetText("Subscription");
            subscriptionHeaderText.alignment = TextAnchor.MiddleCenter;

            priceInfoText.alignment = TextAnchor.MiddleCenter;
            subscriptionInfoText.alignment = TextAnchor.MiddleRight;

            this.productInfo = productInfo;
            priceInfoText.text = this.productInfo.price;
            // Best fit shrinks long price strings anywhere between 30 and 80 points instead of
            // letting them overflow.
            priceInfoText.resizeTextForBestFit = true;
            priceInfoText.resizeTextMaxSize = 80;
            priceInfoText.resizeTextMinSize = 30;

            // Adds one line per present value: the subscription type always, the duration text if
            // non-empty, and the status text only when not renewing. For example, a type, a
            // duration and renewing set to true give two lines.
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine(this.productInfo.subscription_type);

            if (!string.IsNullOrEmpty(this.productInfo.duration_text))
            {
                stringBuilder.AppendLine(this.productInfo.duration_text);
            }

            if (!renewing)
            {
                if (!string.IsNullOrEmpty(this.productInfo.status_text))
                {
                    stringBuilder.AppendLine(this.productInfo.status_text);
                }
            }

            subscriptionInfoText.text = stringBuilder.ToString();
        }

        public void OnToggleValueChanged(bool value)
        {
            ValidateForm();
        }

        private IEnumerator TermsAndConditionsFill()
        {
            termsAndConditionsParagraph.Clean();

            // There's a bug in HorizontalLayout component.
            // Workaround to let HorizontalLayout update its values.
            yield return new WaitForEndOfFrame();

            // Objects are created only after the wait, and each is wrapped as a
            // ParagraphObjectText with its first child Text.
            var items = ParseTermsAndConditionsAgreement();
            termsAndConditionsParagraph.AddRangeParagraphObject<ParagraphObjectText>(items.ConvertAll(
                (go) => new ParagraphObjectText(this, go, go.GetComponentInChildren<Text>())
            ).ToList(), true);
        }

        /// <summary>
        /// Splits the localized acceptance sentence into word pieces, turning {0} and {1} into link
        /// buttons for the terms of use and privacy policy and every other piece into a plain
        /// label.
        /// </summary>
        private List<GameObject> ParseTermsAndConditionsAgreement()
        {
            var items = new List<GameObject>();
            string msg = babel.GetText("TERMS_AND_CONDITIONS_ACCEPT_TEXT");

            // {0} "Terms of Use" string
            var termsOfUseText = babel.GetText("TERMS_AND_CONDITIONS_URL1_TEXT");
            var termsOfUseUrl = babel.GetText("TERMS_AND_CONDITIONS_URL1");

            // {1} "Privacy Policy" string
            var privacyPolicyText = babel.GetText("TERMS_AND_CONDITIONS_URL2_TEXT");
            var privacyPolicyUrl = babel.GetText("TERMS_AND_CONDITIONS_URL2");

            LabelButton cmdBtnTermsOfUse = null;
            LabelButton cmdBtnPrivacyPolicy = null;

            // A text equal to its own key is treated as missing, so no link button is made and a
            // {0} piece falls through to plain text.
            if (termsOfUseText != "TERMS_AND_CONDITIONS_URL1_TEXT")
            {
                cmdBtnTermsOfUse = Instantiate(labelButtonPrefab);
                cmdBtnTermsOfUse.ApplyModel(new ButtonModel
                {
                    text = termsOfUseText,
                    command = "cmd://subscription-info-block/url-clicked",
                    source = termsOfUseUrl
                });
                // The link's text is colored blue to set it apart from the plain labels.
                cmdBtnTermsOfUse.GetComponentInChildren<Text>().color = Color.blue;
            }

            if (privacyPolicyText != "TERMS_AND_CONDITIONS_URL2_TEXT")
            {
                cmdBtnPrivacyPolicy = Instantiate(labelButtonPrefab);
                cmdBtnPrivacyPolicy.ApplyModel(new ButtonModel
                {
                    text = privacyPolicyText,
                    command = "cmd://subscription-info-block/url-clicked",
                    source = privacyPolicyUrl
                });
                cmdBtnPrivacyPolicy.GetComponentInChildren<Text>().color = Color.blue;
            }

            var splitted = Regex.Split(msg, @"(?<=[^\S\r\n])");
            foreach (string part in splitted)
            {
                // Trim lets "{0} " with its trailing space match; a token joined to punctuation,
                // such as "{0}.", does not match and is shown as text.
                if (part.Trim() == "{0}" && cmdBtnTermsOfUse != null)
                {
                    items.Add(cmdBtnTermsOfUse.gameObject);
                }
                else if (part.Trim() == "{1}" && cmdBtnPrivacyPolicy != null)
                {
                    items.Add(cmdBtnPrivacyPolicy.gameObject);
                }
                else
                {
                    var label = Instantiate(textPrefab);
                    label.raycastTarget = false; // Don't block other raycasts.
                    label.text = part;

                    items.Add(label.gameObject);
                }
            }

            return items;
        }

        /// <summary>
        /// The button's enabled state follows the toggle directly, with both components set
        /// together.
        /// </summary>
        private void ValidateForm()
        {
            if (!acceptTermsToggle.isOn)
            {
                buyButton.enabled = false;
                buyButtonGenericPart.interactable = false;
            }
            else
            {
                buyButton.enabled = true;
                buyButtonGenericPart.interactable = true;
            }
        }
    }
}
