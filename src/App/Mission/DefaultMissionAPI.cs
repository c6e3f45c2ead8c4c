/*
 * Starts a regular mission with two chained requests: a GET of the mission resource, then a POST
 * of its start action. The POST response goes to the base class's OnMissionInProgressReceived. The
 * caller's callback is stored in startMissionCallback before the chain begins.
 */
using System;
using SimpleJson;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using Fenremex.Core.IOC;
using Fenremex.Core;
using UnityEngine;
using JetBrains.Annotations;
using Fenremex.App.LiveBattle;

namespace Fenremex.App.Mission
{
	public class DefaultMissionAPI : MissionAPI
	{
		[Inject]
		public DefaultMissionAPI ([Inject("SafestOAuth2")]
		IApiService apiService, [Inject]ScreenHUD screenHUD) 
		: base (apiService, screenHUD)
		{
			
		}
		
		public void StartMission(MissionItemModel missionItemModel, Action<JsonObject>callback){
			startMissionCallback = callback;
			
			var getMissionRequest = new GETRequest ()
			{
				transactionID = "DefaultMissionAPI_Transaction",
				href = missionItemModel.href,
				onSuccess = OnMissionReceived,
			};
			
			GET (getMissionRequest);
		}
		
		void OnMissionReceived (JsonObject res)
		{
			// Only the start action is read from the mission's actions object.
			var actions = (JsonObject)res ["actions"];
			var missionInProgressActions = SimpleJSON.DeserializeObject<MissionInProgressActions> (actions);
			
			var playMissionPostRequest = new POSTRequest ()
			{
				transactionID = "DefaultMissionAPI_PlayMission_Transaction",
				action = missionInProgressActions.start,
				onSuccess = OnMissionInProgressReceived
			};
			POST (playMissionPostRequest);
		}
	}
	
	public class MissionInProgressActions
	{
		public ApiAction start;
	}
}
