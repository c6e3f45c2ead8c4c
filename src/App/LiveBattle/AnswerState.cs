/*
 * Handles the answer phase of a live battle question. An answer published on the bus is wrapped
 * with the room's round, question index and elapsed time, recorded on the playlist, and posted to
 * the server. The server's update for the current player then refreshes the UI and, after a
 * timeline delay, moves to the leaderboard state. A header time-up answers wrong through the
 * question's context, which publishes back into AnswerQuestion, and it shortens that delay to one
 * frame. transferDelayFrames is the state these handlers share.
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
	public class AnswerState : AbstractState
	{
		/// <summary>
		/// Number of timeline frames to wait before leaving for the leaderboard after a normal
		/// answer.
		/// </summary>
		private const int TRANSFER_DELAY = 20;

		[Inject] LiveBattleAPI missionApi;
		[Inject] MissionPlaylist missionPlaylist;
		[Inject] LiveBattleProgressManager missionProgress;
		[Inject] MissionInProgressModelBuilder mipBuilder;
		[Inject] ITimelineManager timeline;
		[Inject] ScreenHUD screenHUD;
		[Inject] RoomManager roomManager;
		[Inject] RoomModel roomModel;
		[Inject] Bus bus;

		MissionInProgressModel missionInProgress;
		LiveBattleAnswerActionParameters liveBattleAnsParams;
		/// <summary>
		/// WhenRoomControllerTimeout sets this to 1, and it goes back to TRANSFER_DELAY once a
		/// player update has queued the transfer, so the shorter wait covers one answer only.
		/// </summary>
		private int transferDelayFrames = TRANSFER_DELAY;

		public AnswerState (IStateManager stateManager) : base(stateManager)
		{
		}

		public override void OnEnter ()
		{
		}

		[Subscribe("cmd://mission-playlist/question/answer-and-show-dyk")]
		public void AnswerQuestion(AnswerActionParameters ansParams)
		{
			liveBattleAnsParams = new LiveBattleAnswerActionParameters ( ansParams );

			JsonObject jsonObj = missionPlaylist.currentItem.missionQuestionModel.data;
			liveBattleAnsParams.round_id = roomModel.current_round_id;
			liveBattleAnsParams.question_index = roomModel.current_question_index;
		
			DateTime timeNow = DateTime.Now;
			// Milliseconds since ShowState stamped answer_start_time. For example, 4.25 s elapsed
			// gives 4250, because the cast drops the fraction.
			int nextQuestionTime = (int) (timeNow - roomModel.answer_start_time).TotalMilliseconds;
		
			liveBattleAnsParams.answer_time_in_ms = nextQuestionTime;
			missionPlaylist.currentItem.AnsweredQuestion ( liveBattleAnsParams.is_correct );
		
			// If this transaction is aborted, OnNextQuestionFail publishes the unfreeze that
			// undoes the freeze from AnswerAndNext. MissionAPI.AnswerQuestion ends the transaction
			// right after posting.
			screenHUD.BeginTransaction("transaction://answer-question").OnAbort( OnNextQuestionFail );
			missionApi.AnswerQuestion ( liveBattleAnsParams, OnAnswerAPIResponse );

			bus.Publish( "cmd://livebattle/mission-header/timebar/countdown/clear-depleted");
		}

		private void OnAnswerAPIResponse( JsonObject jsonObj)
		{
		}

		[Subscribe("cmd://live-battle/player-update")]
		public void OnCurrentPlayerUpdate( JsonObject modelObj )
		{
			// Updates about other players in the room are logged and ignored.
			if ( (string) modelObj ["id"] != roomModel.current_player_id )
			{
				logger.Debug ("PROGRESS MANAGER: model object id was {0}, and the current user is {1}", (string) modelObj ["id"], roomModel.current_player_id);
				return;
			}

			PlayerUpdateModel updateModel = roomManager.pm.Resolve ();
			updateModel.Init_Ctor( modelObj );

			logger.Debug ("PROGRESS MANAGER: intercepting on current player update with id {0}", updateModel.id);

			missionPlaylist.AnswerQuestionResponse( modelObj );

			// The UI refresh and audio run one frame later, and the leaderboard switch runs after
			// transferDelayFrames: 20 after a normal answer, 1 after a time-up.
			timeline.Append ( () => 
			{ 
				roomManager.RefreshUI();
				missionProgress.PushAudioSignalForAnswer(updateModel);
				bus.Publish("cmd://live-battle/current-player-update", updateModel);
			}, 1);

			timeline.Append ( () => 
			{
				// --
				// After showing the DYK screen, the answer screen should transfer
				// to the leader board screen
				// --
				stateManager.GoToState (stateManager.Leaderboard);

			}, transferDelayFrames);

			transferDelayFrames = TRANSFER_DELAY;
		}

		[Subscribe("cmd://live-battle/header/answer/time/up")]
		public void WhenRoomControllerTimeout()
		{
			bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/question/time/up");

			// The time-up screen is hidden again after 40 timeline frames.
			stateManager.ShowTimeupScreen();
			timeline.Append ( () => 
			{
				stateManager.HideTimeupScreen();

			}, 40);

			// This is set before answering so that the player update for this wrong answer
			// switches to the leaderboard after one frame.
			transferDelayFrames = 1;
			// This has no effect if the question was already answered, because the context answers
			// only once. transferDelayFrames then stays 1 until the next player update.
			missionPlaylist.currentItem.context.AnswerAndNext(false);
		}

		private void OnNextQuestionFail()
		{
			bus.Publish ("cmd://freeze-gun/unfreeze");
		}

		[Subscribe("cmd://live-battle/header/answer/time/3-sec-remaining")]
		public void On3SecRemaining()
		{
			bus.Publish("cmd://audio-sfx/play", "sfx://live-battle/question/time/3-sec-remaining");
		}
	}
}
