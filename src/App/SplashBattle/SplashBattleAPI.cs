/*
 * Starts and plays a splash battle through two chained POSTs. StartMission posts the challenge
 * action, or accept when there is no challenge, and stores the caller's callback. On success,
 * OnMissionReceived updates the battle model from the opponent entry and posts the opponent's play
 * action, whose response goes to the inherited OnMissionInProgressReceived.
 */
using System;
using Fenremex.App.Mission;
using Fenremex.App.UI;
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.Core.Modelize;

namespace Fenremex.App.SplashBattle
{
    public class SplashBattleAPI : MissionAPI
    {
        IModelizer modelizer;

        [Inject]
        public SplashBattleAPI([Inject("SafestOAuth2")] IApiService apiService, [Inject] ScreenHUD screenHUD, [Inject] IModelizer modelizer) : 
            base(apiService, screenHUD)
        {
            this.modelizer = modelizer;
        }
        public void StartMission(BattleItemModel missionItemModel, Action<JsonObject> callback)
        {
            BattleActions actions = missionItemModel.actions;
            this.POST(new POSTRequest()
                {
                    transactionID = "SplashBattleAPI_StartMission_Transaction",
                    action = actions.challenge == null ? actions.accept : actions.challenge,
                    assetInfos = new[]
                    {
                        new AssetInfo()
                        {
                            // Uses the same "opponent" key that OnMissionReceived reads from the
                            // response.
                            list_key = "opponent",
                            has_actions = true
                        }
                    },
                    onSuccess = (JsonObject jsonObj) =>
                    {
                        this.OnMissionReceived(missionItemModel,jsonObj);
                    }
                }
            );
            // Stored on the inherited startMissionCallback field only after the request has been
            // issued.
            this.startMissionCallback = callback;
        }

          void OnMissionReceived(BattleItemModel model, JsonObject res)
        {
            JsonObject opponentDataJson = (JsonObject)res["opponent"];
            // MISC: Fix for status change reflection
            model.your_answer_stats = null;
            model.opponent_answer_stats = null;

            var opponent = modelizer.Modelize<BattleItemModel>(opponentDataJson);
            // The follow-up request uses the opponent model's play action, not an action from the
            // caller's model.
            ApiAction nextAction = opponent.actions.play;
            // Example: an expires_in of 3600 makes expires_at one hour after the response arrives,
            // which SplashBattleMissionPlayer later compares with DateTime.Now.
            int expiresIn = Convert.ToInt32(res["expires_in"]);

            // MISC: Update model to reflect API changes
            model.expires_at = DateTime.Now.AddSeconds(expiresIn);
            // The caller's model takes the opponent's status, which the splash battle end state
            // compares with "waiting".
            model.status = opponent.status; 

            this.POST(new POSTRequest()
                {
                    transactionID = "SplashBattleAPI_PlayMission_Transaction",
                    action = nextAction,
                    onSuccess = (JsonObject jsonObj) =>
                    {
                        this.OnMissionInProgressReceived(jsonObj);
                    }
                }
            );

         }
    }
}
