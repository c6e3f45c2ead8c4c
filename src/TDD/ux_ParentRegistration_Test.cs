using Fenremex.App.IAP;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.TDD
{
	public class ux_ParentRegistration_Test : MonoBehaviourV2
	{
		/// <summary>
		/// These inputs feed the parent signup form in the order full name, password, email.
		/// </summary>
		public InputField fullnameField;
		public InputField passwordField;
		public InputField emailAddressField;
		public Button createParentButton;
		public Text jsonResponseText;

		[Inject] ISignupAccountManager parentAccountManager; 

		protected override void AfterAwake ()
		{
			createParentButton.onClick.AddListener (CreateParentAccount);
		}

		/// <summary>
		/// Builds the parent form from the three input fields and sends it with an empty child form
		/// whose fields are all null.
		/// </summary>
		void CreateParentAccount() {
			ParentAccountFormData formData = new ParentAccountFormData (
				fullnameField.text,
				passwordField.text,
				emailAddressField.text
			);

			parentAccountManager.Signup (formData, new ChildAccountFormData ());	
		}
	}
}
