using SimpleJson;

using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Fenremex.TheApp;

namespace Fenremex.App.IAP
{
	/// <summary>
	/// The guest layer's workflow: the buy buttons of the upsell screens start it, it shows the
	/// sign-up form, and once the parent account exists it shows the child subscription purchase
	/// for that parent. A paid purchase logs the parent in, which starts the parent workflow.
	/// </summary>
	public class IAPWorkflow : MonoBehaviourV2, IWorkflowManager
	{
		[Inject] private NavigationStackV2 navStack;
		[Inject] private ScreenHUD screenHUD;
		[Inject] private Lazy<IExternalShopManager> externalShopManager;
		[Inject] private Lazy<IChildAccountManager> childAccountManager;

		public ScreenBuilder signupScreen;
		public ScreenBuilder buyChildSubscriptionScreen;

		private UserWorkflowTransitionDelegate transDelegate;

		protected override void AfterAwake()
		{
			transDelegate = new UserWorkflowTransitionDelegate(new ScreenBuilder[0], navStack, screenHUD);
		}

		[Subscribe(IAPSignals.cmd_MissionLocked_Buy)]
		public void WhenMissionLockedBuy()
		{
			bus.Publish(WorkflowSignals.cmd_TheApp_IAPWorkflow_Start);
		}

		[Subscribe(IAPSignals.cmd_SIDKClosed_Buy)]
		public void WhenSIDKClosedBuy()
		{
			bus.Publish(WorkflowSignals.cmd_TheApp_IAPWorkflow_Start);
		}

		public void StartWorkflow()
		{
			navStack.TakeOwnership(this, WhenBack);
			bus.Register(transDelegate);
			externalShopManager.Get().GetShopProducts();
			navStack.Push(signupScreen).Build();
		}

		[Subscribe(IAPSignals.model_ParentAccount_Created)]
		public void WhenParentAccountCreated(JsonObject parent)
		{
			childAccountManager.Get().SetParentId(parent["id"].ToString());
			navStack.Push(buyChildSubscriptionScreen).Build().SetTrigger("WipeInFromRight");
		}

		[Subscribe(IAPSignals.cmd_ChildAccount_Create_Errored)]
		public void WhenChildAccountCreateErrored(string[] errorArray)
		{
			screenHUD.EndTransaction("da39a3ee5e6b4b0d3255bfef95601890afd80709");
			bus.Publish("cmd://screen-hud/abort");
		}

		public void OnWorkflowComplete()
		{
			bus.UnRegister(transDelegate);
			navStack.DestroyExceptRoot();
			signupScreen.Unload();
			buyChildSubscriptionScreen.Unload();
		}

		public void RefreshWorkflow()
		{
		}

		public void OnAppPause()
		{
		}

		public void OnAppResume()
		{
		}

		public void WhenBack()
		{
			if (navStack.Count > 1)
			{
				transDelegate.WhenBack();
				navStack.Pop(0).SetTrigger("WipeOutToRight");
			}
		}
	}
}
