/*
 * Screen component for playing a splash battle. While enabled, it registers the mission player
 * manager on the bus and starts the battle held in the injected battle state. It then reacts to
 * bus events: it updates the header, advances to the next question after the balloon animation,
 * and shows an expired popup when an answer lands after the battle's expiry. Going back resets the
 * manager's state.
 */
using System;
using Fenremex.App.SplashBattle;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using UnityEngine;

namespace Fenremex.App.Mission 
{
    public class SplashBattleMissionPlayer : MonoBehaviourV2, IWorkflowScreen
    {
        [InjectComponent("missionHeader")] SplashBattleHeader missionHeader;
        [InjectComponent("screenWorkflow")] QuestionScreensWorkflow workflow;
        [InjectComponent("answerResultAnimation")] AnswerResultFeedback answerResult;
        [Inject] MissionPlayerManager manager;
        [Inject] SplashBattleState battleState;
        public ScreenBuilder expiredPopup;
        public GameObject infoPanel;

		#region IWorkflowScreen Implementation
		void IWorkflowScreen.WhenBack() 
		{
			manager.ResetState();
		}

		string IWorkflowScreen.GetPreferredTransition() 
		{
			return "WipeOutToBottom";
		}

        #endregion

		#region Transition Event Hooks
        protected override void AfterAwake()
        {
            workflow.SetCoinTravelAnimation(false);
            workflow.SetAudioFeedback(true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // The manager is on the bus only while this screen is enabled, so its subscriptions
            // stop when the screen is disabled.
            this.bus.Register(this.manager);

            // The avatar is applied before StartSplashBattle, from the same injected battleState.
            this.missionHeader.ApplyModel_Avatar(battleState);
            this.manager.StartSplashBattle(battleState.battle);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            this.bus.UnRegister(this.manager);
        }
		#endregion

        [Subscribe("cmd://mission-playlist/ready")]
        public void OnStarted()
        {
            infoPanel.SetActive(false);
        }

        [Subscribe("cmd://splash-battle/progress/updated")]
        public void WhenProgressUpdated(SplashBattleState model)
        {
            this.missionHeader.ApplyModel(model);
        }

        [Subscribe("cmd://splash-battle/winner/updated")]
        public void WhenWinnerUpdated(SplashBattleState model)
        {
            this.missionHeader.ApplyModel_Winner(model);
        }

        [Subscribe("cmd://splash-battle/animation/baloon/end")]
        public void OnBaloonAnimationEnd()
        {
            this.manager.NextQuestion();
        }

        [Subscribe("cmd://mission-playlist/splash-battle/baloon-throw")]
        public void ThrowCorrectWrongBaloon()
        {
			DateTime now = DateTime.Now;
			// expires_at is set from DateTime.Now plus the API's expires_in seconds, so both sides
			// of this comparison are in local time.
			if (this.battleState.battle.expires_at < now)
			{
				this.manager.ResetState ();
				this.expiredPopup.Build();

				this.bus.Publish ("cmd://splash-battle/expired-screen/show");
			}

			// Also runs on the expired path, since the branch above does not return.
			this.answerResult.ApplyModel (this.battleState.progress);
        }

		[Subscribe("cmd://splash-battle/expired-screen/ok")]
		public void OnExpiredScreenOk()
		{
			// Tears down the popup built in ThrowCorrectWrongBaloon before closing navigation.
			this.expiredPopup.DestroyScreen ();
			this.bus.Publish ("cmd://navigation/close");
		}
    }
}
