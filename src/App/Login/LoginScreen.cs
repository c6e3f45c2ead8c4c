using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.i18n;

namespace Fenremex.App.Login
{
    public class LoginScreen : MonoBehaviourV2
    {
        #region Injections

        [InjectComponent("UserName")]
        private InputField _username;
        [InjectComponent("Password")]
        private InputField _password;

        [InjectComponent("Explanation")]
        private RectTransform _explanation;
        private Transform _errorSlot;

        [InjectComponent("HeaderText")]
        private Text _headerText;

        [InjectComponent("LoginButton")]
        private ActionButton _loginButton;

        /// <summary>
        /// The same LoginButton child is injected again as its GenericButton part, and ApplyModel
        /// re-enables both.
        /// </summary>
        [InjectComponent("LoginButton")]
        private GenericButton _loginButtonGenericPart;
        [InjectComponent("ForgotPassword")]
        private LabelButton _forgotPassword;
        [InjectComponent("ForgotUsername")]
        private LabelButton _forgotUsername;
        [InjectComponent("backButton")]
        private CommandButton backButton;
        #endregion
        
        [Inject]
        private ILoginManager loginManager;

        [Inject]
        private Babel babel;

        private Text _passwordPlaceholder;
        private Text _usernamePlaceholder;

        /// <summary>
        /// ApplyModel reads only this flag and errorMessage. OnSubmit clears the flag without
        /// redrawing, so an error already on screen stays until the next ApplyModel.
        /// </summary>
        private bool wasError;
        private string errorMessage;

        protected override void AfterAwake()
        {
            ApplyModel();
        }

        private void ApplyModel()
        {
            if (wasError)
            {
                // includeInactive is true because the panel may still be hidden when its text is
                // set, just before ShowError activates it.
                _explanation.GetComponentInChildren<Text>(true).text = errorMessage;
                this.ShowError();
            }
            else
            {
                this.HideError();
            }
            _forgotUsername.ApplyModel(new ButtonModel
            {
                command = "cmd://user/forgot-nickname",
                text = babel.GetText("Forgot your username?")
            });
            _forgotPassword.ApplyModel(new ButtonModel
            {
                command = "cmd://user/forgot-password",
                text = babel.GetText("Forgot your password?")
            });
            _loginButtonGenericPart.interactable = true;
            _loginButton.enabled = true;
            _loginButton.ApplyModel(new ButtonModel
            {
                command = "cmd://user/login",
                text = babel.GetText("Login")
            });
            _password.placeholder.GetComponent<Text>().text = babel.GetText("Password");
            _username.placeholder.GetComponent<Text>().text = babel.GetText("Username");
            _headerText.text = babel.GetText("Good to see you!");
        }

        [Subscribe("cmd://user/login-error")]
        public void OnLoginError(LoginError error)
        {
            wasError = true;
            errorMessage = error.error_description;
            ApplyModel();
        }

        [Subscribe("cmd://user/login")]
        public void OnSubmit()
        {
            wasError = false;
            loginManager.LoginUser(_username.text, _password.text);
        }

        [Subscribe("cmd://login/back-button")]
        public void ResetModel()
        {
            wasError = false;
            ApplyModel();
        }

        private void HideError()
        {
            _explanation.gameObject.SetActive(false);
        }

        private void ShowError()
        {
            _explanation.gameObject.SetActive(true);

            // Renders Camera.main and forces a canvas rebuild twice, synchronously, right after
            // the panel is activated; Camera.main must be set or this throws.
            Camera.main.Render();
            Canvas.ForceUpdateCanvases();
            Camera.main.Render();
            Canvas.ForceUpdateCanvases();
        }
    }
}
