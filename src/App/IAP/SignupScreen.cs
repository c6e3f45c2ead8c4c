/*
 * Drives a parent-and-child signup form. OnEnable localizes the labels and placeholders, restores
 * the parent name, email and child name saved in PlayerPrefs, and hooks each input's change event
 * to ValidateForm, which enables the Next button only while all four text fields are non-empty.
 * The grade dropdown is filled from the external shop manager when the shop-updated message
 * arrives. The Next button's command runs CreateSignupAccounts, which looks up the selected grade
 * and passes both form records to the signup account manager. Errors published back appear in the
 * explanation panel, and OnDisable saves the text fields again and removes the listeners.
 */
namespace Fenremex.App.IAP
{
    using Fenremex.App.UI;
    using Fenremex.Core.IOC;
    using UnityEngine;
    using Fenremex.Core.ZeroQ;
    using UnityEngine.UI;
    using Fenremex.Core.i18n;
    using System.Collections.Generic;

    public class SignupScreen : MonoBehaviourV2
    {
        /// <summary>
        /// PlayerPrefs keys for the restored values; only these three fields are stored, and the
        /// password is never written to PlayerPrefs.
        /// </summary>
        private const string PARENT_USERNAME_KEY = "ParentUsername";
        private const string PARENT_EMAIL_KEY = "ParentEmail";
        private const string CHILD_NAME_KEY = "ChildName";

        [Inject("mainCamera")]
        private Camera mainCamera;

        [Inject]
        private Babel babel;

        [Inject]
        private ISignupAccountManager signupAccountManager;

        [Inject]
        private IExternalShopManager externalShopManager;

        [InjectComponent("headerTitle")]
        private Text headerTitle;

        [InjectComponent("PersonalInformationText")]
        private Text personalInformationText;

        [InjectComponent("ChildInformationText")]
        private Text childInformationText;

        [InjectComponent("Username")]
        private InputField username;

        [InjectComponent("Email")]
        private InputField email;

        [InjectComponent("Password")]
        private InputField password;

        [InjectComponent("ChildNameInput")]
        private InputField childNameInput;

        /// <summary>
        /// The same GameObject supplies the DropDownData that receives the options and the Dropdown
        /// whose caption CreateSignupAccounts reads.
        /// </summary>
        [InjectComponent("GradeDropDownHolder")]
        private DropDownData dropDownData;

        [InjectComponent("GradeDropDownHolder")]
        private Dropdown dropDown;

        [InjectComponent("Explanation")]
        private Transform explanation;

        /// <summary>
        /// The ActionButton carries the command and the GenericButton on the same object controls
        /// interactability; ValidateForm keeps the two flags in step.
        /// </summary>
        [InjectComponent("CreateAccountButton")]
        private ActionButton signupButton;

        [InjectComponent("CreateAccountButton")]
        private GenericButton createAccountButtonGenericPart;

        /// <summary>
        /// Set only by ShopManagerEnabled and null until the shop-updated message arrives;
        /// CreateSignupAccounts checks for that.
        /// </summary>
        private List<GradeInfo> gradeInfo;

        protected override void OnEnable()
        {
            base.OnEnable();

            headerTitle.text = babel.GetText("Fill in your details");
            personalInformationText.text = babel.GetText("Personal information");
            personalInformationText.alignment = TextAnchor.LowerLeft;
            childInformationText.text = babel.GetText("Your child's information");
            childInformationText.alignment = TextAnchor.LowerLeft;

            (username.placeholder as Text).text = babel.GetText("Name Surname");
            email.characterValidation = InputField.CharacterValidation.EmailAddress;
            (email.placeholder as Text).text = babel.GetText("E-mail Address");
            (password.placeholder as Text).text = babel.GetText("Password");
            (childNameInput.placeholder as Text).text = babel.GetText("Name");

            this.signupButton.ApplyModel(new ButtonModel()
            {
                command = "cmd://iap/signup-accounts/create",
                text = babel.GetText("Next")
            });
            // The button starts disabled so that ValidateForm, which compares against
            // signupButton.enabled, starts from a known state.
            this.createAccountButtonGenericPart.interactable = false;
            this.signupButton.enabled = false;

            // Handle form events.
            password.onValueChanged.AddListener(OnFieldValueChanged);
            username.onValueChanged.AddListener(OnFieldValueChanged);
            email.onValueChanged.AddListener(OnFieldValueChanged);
            childNameInput.onValueChanged.AddListener(OnFieldValueChanged);

            explanation.gameObject.SetActive(false);

            // Retrieve previously entered account values.
            var parentUsername = PlayerPrefs.GetString(PARENT_USERNAME_KEY, string.Empty);
            var parentEmail = PlayerPrefs.GetString(PARENT_EMAIL_KEY, string.Empty);
            var childName = PlayerPrefs.GetString(CHILD_NAME_KEY, string.Empty);

            // An empty saved value leaves the field as it is.
            if (!string.IsNullOrEmpty(parentUsername))
            {
                username.text = parentUsername;
            }

            if (!string.IsNullOrEmpty(parentEmail))
            {
                email.text = parentEmail;
            }

            if (!string.IsNullOrEmpty(childName))
            {
                childNameInput.text = childName;
            }

            // Brings the just-disabled button in line with any restored values; if all four fields
            // are already filled, the button is enabled right away.
            ValidateForm();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            // Store previous values of the account.
            PlayerPrefs.SetString(PARENT_USERNAME_KEY, username.text);
            PlayerPrefs.SetString(PARENT_EMAIL_KEY, email.text);
            PlayerPrefs.SetString(CHILD_NAME_KEY, childNameInput.text);

            // RemoveAllListeners drops every listener on these events, not only the ones added in
            // OnEnable; this stops handlers from stacking up across repeated enables.
            password.onValueChanged.RemoveAllListeners();
            username.onValueChanged.RemoveAllListeners();
            email.onValueChanged.RemoveAllListeners();
            childNameInput.onValueChanged.RemoveAllListeners();
        }

        [Subscribe("model://iap/shop/updated")]
        public void ShopManagerEnabled(bool updated)
        {
            // The options are rebuilt from scratch on each message; the updated flag is not read.
            gradeInfo = externalShopManager.GetGradesInfo();
            var options = new List<Dropdown.OptionData>();

            dropDown.ClearOptions();
            
            for (int i = 0; i < gradeInfo.Count; i++)
            {
                // Each option's caption is the grade string, which CreateSignupAccounts later
                // matches against the dropdown caption to find the GradeInfo.
                Dropdown.OptionData item = new Dropdown.OptionData(gradeInfo[i].grade);
                options.Add(item);
            }

            dropDownData.SetOptions(options);
        }

        public void OnFieldValueChanged(string value)
        {
            ValidateForm();
        }

        /// <summary>
        /// Changes the button only when validity disagrees with its enabled flag. For example,
        /// filling the last empty field turns it on once, and later keystrokes find it already
        /// enabled and do nothing.
        /// </summary>
        private void ValidateForm()
        {
            bool validForm = IsValidFormData();
            bool buttonEnabled = signupButton.enabled;

            if (validForm)
            {
                if (!buttonEnabled)
                {
                    this.createAccountButtonGenericPart.interactable = true;
                    this.signupButton.enabled = true;
                }
            }
            else
            {
                if (buttonEnabled)
                {
                    this.createAccountButtonGenericPart.interactable = false;
                    this.signupButton.enabled = false;
                }
            }
        }

        [Subscribe("cmd://iap/signup-accounts/create")]
        public void CreateSignupAccounts()
        {
            // Clears any earlier error before a new attempt.
            HideError();

            // The grade is matched by its shown caption text; with no match, nothing is
            // submitted.
            var grade = gradeInfo == null ? null : gradeInfo.Find(x => x.grade == dropDown.captionText.text);
            if (grade == null)
            {
                return;
            }

            // Texts are passed as typed; beyond the email field's character validation, the only
            // check is non-emptiness in IsValidFormData.
            ParentAccountFormData parentAccount = new ParentAccountFormData(username.text, email.text, password.text);
            ChildAccountFormData childAccount = new ChildAccountFormData
            {
                fullname = childNameInput.text,
                gradeId = grade.id.ToString()
            };

            signupAccountManager.Signup(parentAccount, childAccount);
        }

        [Subscribe("cmd://iap/signup-accounts/errored")]
        public void HandleAccountError(ParentAccountFormErrors errors)
        {
            // The text is written even when empty, so a blank message replaces the old one.
            // Passing true finds the Text while the panel is inactive, as it is after HideError.
            var errorMsg = errors.ToString();
            explanation.gameObject.GetComponentInChildren<Text>(true).text = errorMsg;
            if (!string.IsNullOrEmpty(errorMsg))
            {
                ShowError();
            }
        }

        private void HideError()
        {
            explanation.gameObject.SetActive(false);
        }

        private void ShowError()
        {
            explanation.gameObject.SetActive(true);
            // The Animator on the explanation object needs a trigger named Show.
            explanation.gameObject.GetComponent<Animator>().SetTrigger("Show");
        }

        private bool IsValidFormData()
        {
            // Whitespace-only text counts as filled, because only null or empty is rejected.
            return !string.IsNullOrEmpty(username.text) &&
                !string.IsNullOrEmpty(password.text) &&
                !string.IsNullOrEmpty(email.text) &&
                !string.IsNullOrEmpty(childNameInput.text);
        }
    }
}
