/*
 * Shows the live battle room's current question and then hands over to the answer state. If the
 * room reports no change of question, it goes straight to the answer state. Otherwise it moves the
 * playlist to that index, publishes the question's data and context, and shows the question
 * screen. It then reports show_question_done to the server and resets the header number, input
 * freeze and timebar before switching.
 */
using System;
using SimpleJson;
using Fenremex.Core.IOC;
using Fenremex.App.Mission;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.Services.Audio;
using Fenremex.Core.Services.Debug;
using Fenremex.Core.ZeroQ;
using UnityEngine;
using Fenremex.Core;
using Fenremex.Core.Services;
using Fenremex.Core.Services.Analytics;

namespace Fenremex.App.LiveBattle
{
	public class ShowState : AbstractState
	{	
		[Inject] MissionPlaylist missionPlaylist;
		[Inject] LiveBattleAPI missionAPI;
		[Inject] Bus bus;
		[Inject] LiveBattleProgressManager missionProgress;
		[Inject] RoomModel roomModel;
		[Inject] RoomManager roomManager;


		public ShowState( IStateManager stateManager ) : base(stateManager)
		{

		}

		public override void OnEnter()
		{
			// Skipping here keeps answer_start_time from the first showing and avoids sending
			// show_question_done again.
			if (!roomModel.isDifferentQuestion) 
			{					
				stateManager.GoToState (stateManager.Answer);
				return;
			}

			roomManager.isAnimating = false;

			missionPlaylist.GoToQuestion (roomModel.current_question_index);
			JsonObject jsonObj = missionPlaylist.currentItem.missionQuestionModel.data;
			bus.Publish("cmd://mission-playlist/question/show", new IMissionScreenModel() { model = jsonObj, context = missionPlaylist.currentItem.context });
			stateManager.ShowQuestionScreen ();

			SendClientShowQuestionDone();
			bus.DelayedPublish ("cmd://live-battle/question/apply-number-to-header");
			bus.Publish ("cmd://freeze-gun/unfreeze");
			bus.Publish ("cmd://livebattle/mission-header/timebar/next-timeout-counts");

			stateManager.GoToState (stateManager.Answer);
		}

		private void SendClientShowQuestionDone()
		{
			JsonObject packetObj = new JsonObject ();
			packetObj.Add ("action", "show_question_done");
			packetObj.Add ("node_id", roomModel.node_id);
			JsonObject msgObj = new JsonObject ();
			msgObj.Add ("current_question_index", roomModel.current_question_index);
			packetObj.Add ("msg", msgObj);

			bus.Publish ("cmd://websocket/send", packetObj.ToString());
			// The time is stamped right after the send, and AnswerState measures answer_time_in_ms
			// from this moment.
			roomModel.answer_start_time = DateTime.Now;
			roomModel.last_shown_question_index = roomModel.current_question_index;
		}
	}
}
