/*
 * Result screen of a splash battle. At the end of the frame after Awake, it fills the header
 * avatars and the end screen from the shared battle state. It then either replays both players'
 * answers question by question or shows the winner at once. Progress messages refresh the header
 * while the replay runs.
 */
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using Fenremex.Core.Network;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using Fenremex.App.Mission;

namespace Fenremex.App.SplashBattle
{
    public class BattleResultScreen : MonoBehaviourV2, Fenremex.Core.IOC.Builder.IWorkflowScreen
	{
        [InjectComponent("missionHeader")]
  		private SplashBattleHeader missionHeader;
  		[InjectComponent("endScreen")]
  		private BattleEndScreen endScreen;
        [Inject]
        private SplashBattleState battleState;
        [Inject]
        private SplashBattleProgressManager manager;

        public Image backgroundImage;
		
		/// <summary>
		/// Back is ignored, and the screen leaves with the WipeOutToBottom transition.
		/// </summary>
		void Fenremex.Core.IOC.Builder.IWorkflowScreen.WhenBack() {}
        string Fenremex.Core.IOC.Builder.IWorkflowScreen.GetPreferredTransition() {
            return "WipeOutToBottom";
        }
        
        protected override void AfterAwake()
        {
            StartCoroutine(UpdateUIAfterEndOfFrame());
        }

        /// <summary>
        /// Waiting for the end of the frame lets other components set up in this frame finish
        /// starting before the battle state is read.
        /// </summary>
        IEnumerator UpdateUIAfterEndOfFrame()
        {
            yield return new WaitForEndOfFrame();

            missionHeader.ApplyModel_Avatar(battleState);
            endScreen.ApplyModel(null, null);

            if (battleState.battle.IsResultsAvailableForMeAndGhost)
            {
                StartCoroutine(MockScenarioMeAndGhost());
            }
            else
            {
                missionHeader.ApplyModel_Winner(battleState);
            }
        }

        /// <summary>
        /// Publishes each question index with 0.7 s between them; with 5 questions the indexes go
        /// out at 0, 0.7, 1.4, 2.1 and 2.8 s. The count comes from the player's results only.
        /// </summary>
        IEnumerator MockScenarioMeAndGhost()
        {
           int questionsLength = battleState.battle.your_answer_stats.results.Length;
           battleState.SetHomePlayer(battleState.homePlayer);
           battleState.WeHaveOpponentResults();
           for(int i = 0; i < questionsLength; i++)
            {
                bus.Publish("cmd://splash-battle/mock/me-and-ghost", i);
                yield return new WaitForSeconds(0.7f);
            }
        }

        [Subscribe("cmd://splash-battle/progress/updated")]
        public void WhenProgressUpdated(SplashBattleState model)
        {
            missionHeader.ApplyModel(model);
        }

        [Subscribe("anim://WipeInFromRight/exit")]
        public void DisableBackground()
        {
            backgroundImage.enabled = false;
        }

	}
}
