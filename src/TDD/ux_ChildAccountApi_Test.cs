/*
 * Test component whose button sends a child creation request with an empty form.
 */
using Fenremex.App.IAP;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.TDD
{
	public class ux_ChildAccountApi_Test : MonoBehaviourV2
	{
		public Button testChildAPIResp;

		[Inject] IChildAccountManager childAccountManager; 

		protected override void AfterAwake ()
		{
			testChildAPIResp.onClick.AddListener (TestChildAPIResp);
		}

        void TestChildAPIResp() {
    
			// Every field is null, since the struct is created without its constructor.
			ChildAccountFormData formData = new ChildAccountFormData();

			childAccountManager.CreateChild (formData);	
		}
	}
}
