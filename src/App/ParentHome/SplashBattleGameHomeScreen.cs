/*
 * Drives the splash battle screen on the parent home. Enabling the screen asks OpponentsManager
 * for opponents. When the opponents-list message arrives, the screen sets its header and, the
 * first time for each parent, schedules the info popup one second later, recording a PlayerPrefs
 * flag at once. Bus commands build or destroy the battle confirm popup and the more-info popup.
 * The parentUser stored from the current-user message supplies the PlayerPrefs key.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.i18n;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Network;

using Fenremex.App.SplashBattle;
using Fenremex.App.User;
using System.Collections;
using UnityEngine.UI;

namespace Fenremex.App.ParentHome
{

	public class SplashBattleGameHomeScreen : MonoBehaviourV2
	{

		[Inject]
		private Babel babel = null;
		[Inject]
		private OpponentsManager manager = null;

		[Inject]
		private ScreenHUD screenHUD = null;

		[InjectComponent("headerTitle")]
		Text headerTitle = null;

		[InjectComponent("opponents")]
		RectTransform battleStatusList = null;

		public ScrollRect battleStatusListScroller;

		public ScreenBuilder battleConfirmPopupScreen;

		public ScreenBuilder moreInfoPopupScreen;

		private bool showPopupFirstTime = false;

		private ParentUser parentUser;

		public Sprite moreInfoSprite;

		/// <summary>
		/// Points the scroll view at the opponents list.
		/// </summary>
		protected override void AfterAwake()
		{
			base.AfterAwake ();
			this.battleStatusListScroller.content = this.battleStatusList;
		}

		/// <summary>
		/// Each enable triggers a fetch. OpponentsManager drops the call while a fetch is already
		/// in progress.
		/// </summary>
		protected override void OnEnable()
		{
			base.OnEnable ();
			this.manager.GetOpponents ();	
		}

		protected override void OnDisable()
		{
			base.OnDisable ();
			// Leaving stops the first-time info coroutine, so its transaction is ended here.
			this.screenHUD.EndTransaction("77eeea906abf8b714a96d205f8f800b6");
		}

		/// <summary>
		/// Keeps only ParentUser values; any other user type leaves parentUser null.
		/// </summary>
		[ZeroQ.Subscribe("model://current/user/changed")]
		public void WhenCurrentUserChanged(BaseUser user)
		{
			this.parentUser = user as ParentUser;
			if (parentUser == null)
			{
				return;
			}
		}

		[ZeroQ.Subscribe("model://opponents-list/updated")]
		public void ApplyModel(OpponentsScreenModel model)
		{
			headerTitle.text = model.header;
			// One key per parent. Example: parent id 42 gives "user_spashbattleinfo_42".
			string key = "user_spashbattleinfo_"+this.parentUser.id;
			// The popup shows when the key is absent or holds 0. After the first show the key
			// holds 1, so later list updates skip it.
			bool showMoreInfo = !PlayerPrefs.HasKey (key) || PlayerPrefs.GetInt (key) == 0;
			if (showMoreInfo) 
			{
				this.StartCoroutine (this.ShowMoreInfoFirstTime ());
				// Set at once rather than when the coroutine finishes, so disabling the screen
				// during the one-second wait still counts as shown.
				PlayerPrefs.SetInt (key, 1);
			}

		}

		/// <summary>
		/// Holds a HUD transaction through a one-second wait, then raises the info command that
		/// ShowMoreInfo handles.
		/// </summary>
		IEnumerator ShowMoreInfoFirstTime()
		{
			this.screenHUD.BeginTransaction("77eeea906abf8b714a96d205f8f800b6");
			yield return new WaitForSeconds(1f);
			this.bus.Publish ("cmd://parent-home/info");
			this.screenHUD.EndTransaction("77eeea906abf8b714a96d205f8f800b6");
		}

		[ZeroQ.Subscribe("cmd://opponents-list/battle-popup-show")]
		public void OnBattleTileClicked()
		{
			this.battleConfirmPopupScreen.Build ();
		}

		/// <summary>
		/// Builds the popup before publishing its model. The model's close command is handled by
		/// HideMoreInfo.
		/// </summary>
		[ZeroQ.Subscribe("cmd://parent-home/info")]
		public void ShowMoreInfo()
		{
			this.moreInfoPopupScreen.Build();
			this.bus.Publish ("cmd://splash-battle/more-info-model", new MoreInfoModel(){ title=this.babel.GetText("Splash battle parent info title"), explanation = this.babel.GetText("Splash battle parent info"), closeButtonCommand = "cmd://splash-battle/more-info-cancel", image = this.moreInfoSprite });
		}


		[ZeroQ.Subscribe("cmd://splash-battle/cancel")]
		public void HidePopup()
		{
			this.battleConfirmPopupScreen.DestroyScreen ();
		}

		[ZeroQ.Subscribe("cmd://splash-battle/more-info-cancel")]
		public void HideMoreInfo()
		{
			this.moreInfoPopupScreen.DestroyScreen ();
		}

		/// <summary>
		/// Challenge, accept and completion all close the confirm popup. OpponentsManager handles
		/// the same commands to start the battle or show its result.
		/// </summary>
		[ZeroQ.Subscribe("cmd://splash-battle/challenge")]
		public void OnChallengeClicked()
		{
			this.battleConfirmPopupScreen.DestroyScreen ();

		}
		
		[ZeroQ.Subscribe("cmd://splash-battle/challenge-accepted")]
		public void OnChallengedClicked()
		{
			this.battleConfirmPopupScreen.DestroyScreen ();

		}

		[ZeroQ.Subscribe("cmd://splash-battle/completed")]
		public void OnCompleted()
		{
			this.battleConfirmPopupScreen.DestroyScreen ();
		}


	}


}
