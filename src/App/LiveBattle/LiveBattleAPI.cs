/*
 * Coordinates joining, syncing and leaving a live-battle room through the HTTP API and the message
 * bus. A join waits for three separate asynchronous results: the join POST response, the download
 * of every player's avatar, and a ready question set, which is either fetched or reused. Each
 * result sets its own flag, and TryStartRoomCallback publishes the room join signal only once all
 * three are set, then clears them. JoinRoom begins with an abortable transaction, while
 * JoinRoomPassive marks the join response as already received, so only the room-state message is
 * awaited. Answer and leave requests use actions modelized from the join response, so they need a
 * prior successful join.
 */
using System;
using System.Collections.Generic;
using SimpleJson;
using Fenremex.App.Mission;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.Modelize;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using Lk;
using System.Linq;
using Fenremex.Core.Extensions;
using UnityEngine;
using JetBrains.Annotations;

namespace Fenremex.App.LiveBattle
{
	/// <summary>
	/// The constructor registers the instance on the bus, which is how its Subscribe methods get
	/// room-state, kick-out and leave signals.
	/// </summary>
	[Singleton]
	public class LiveBattleAPI : BaseAPIManager
	{
		RoomModel roomModel;
		RoomManager roomManager;
		Bus bus;
		IConfiguration config;
		IModelizer modelizer;
		public IStateManager stateManager;
		public MissionPlaylist playList;
		
		/// <summary>
		/// The three readiness flags gate TryStartRoomCallback. Each is set by one asynchronous
		/// path, and all three are cleared together when the room starts.
		/// </summary>
		bool questionsRecieved;
		bool avatarsDownloaded;
		/// <summary>
		/// Sent with the join signal to say whether the current playlist item must be prepared. It
		/// is cleared when the room state shows the same question, or when the playlist is at its
		/// end.
		/// </summary>
		bool shouldPrepareQuestion = false;
		bool joinResponseRecieved;
		RoomActions roomActions;
		/// <summary>
		/// Base answer URL taken from the join response. Each AnswerQuestion call builds its href
		/// from this base, not from the action's current href.
		/// </summary>
		string answerHref;
		
		[Inject]
		public LiveBattleAPI ([Inject("SafestOAuth2")]
		IApiService apiService, [Inject]ScreenHUD screenHUD, [Inject("ImageCache20")]IImageDownloader imageDownloader,[Inject]Bus bus, [Inject]IConfiguration config, [Inject]IModelizer modelizer, [Inject]RoomModel model, [Inject]RoomManager roomManager, [Inject] MissionPlaylist playList) 
			: base (screenHUD, apiService) 
		{
			this.bus = bus;
			this.roomModel = model;
			this.modelizer = modelizer;
			this.imageDownloader = imageDownloader;
			this.config = config;
			this.roomManager = roomManager;
			this.playList = playList;
			bus.Register (this);
		}
		
		/// <summary>
		/// Prepares for a join that needs no join POST. The join-response flag is set up front, so
		/// only the questions and avatars from the next room-state message are awaited.
		/// </summary>
		public void JoinRoomPassive(){
			questionsRecieved = false;
			avatarsDownloaded = false;
			joinResponseRecieved = true;
			shouldPrepareQuestion = true;
		}
		
		public void JoinRoom (RoomItemModel roomItemModel)
		{
			questionsRecieved = false;
			avatarsDownloaded = false;
			joinResponseRecieved = false;
			shouldPrepareQuestion = true;
			
			// Cleared here. TryStartRoomCallback sets lastMissionUrl again from mission_url once
			// the room starts.
			roomModel.lastMissionUrl = string.Empty;
			roomModel.last_shown_question_index = -1;
			// If this transaction aborts, OnJoinAPIAborted runs. On success, TryStartRoomCallback
			// ends it.
			var startScreenBuildCompleteTrasanction = screenHUD.BeginTransaction ("transaction://live-battle/join").OnAbort(OnJoinAPIAborted);
			var joinRoomPostRequest = new POSTRequest ()
			{
				transactionID = "LiveBattleAPI_StartMission_Transaction",
				action = roomItemModel.actions.join,
				postParameters = new Dictionary<string,string> () {
					{ "client_socket_id", config.DeviceId_b64 }
				},
				onSuccess = OnJoinAPIResponseRecieved
			};
			
			POST (joinRoomPostRequest);
		}
		
		/// <summary>
		/// Stores and publishes the player id and modelizes the room actions. The answer and leave
		/// requests made later depend on the roomActions and answerHref set here.
		/// </summary>
		public void OnJoinAPIResponseRecieved (JsonObject res)
		{
			joinResponseRecieved = true;
			roomModel.current_player_id = (string)res ["current_player_id"];
			bus.Publish("model://live-battle/current-player-id", roomModel.current_player_id);
			roomActions = modelizer.Modelize<RoomActions> (res ["actions"] as JsonObject);
			answerHref = roomActions.answer.href;
			TryStartRoomCallback ();
		}
		
		[Subscribe("cmd://live-battle/room")]
		public void OnWssRoomStateReceived (JsonObject res)
		{
			lh.Debug ("OnWssRoomStateReceived");
			// The player list is moved under the key players_json before modelizing, so RoomModel
			// and RoomModelLite both read it from there.
			res.Add ("players_json", res ["players"]);
			res.Remove ("players");
			modelizer.Modelize<RoomModel> (roomModel, res);
			var players = modelizer.Modelize<RoomModelLite> (res);
			var avatarUrls = players.players_json.Select(x=>x.avatar_url).ToArray();
			// All player avatars are downloaded as one batch. Its completion sets
			// avatarsDownloaded and publishes the lite model.
			var imageBatch = new Batch (avatarUrls, () => OnAvatarsDownloadCompleted (players));
			imageDownloader.Download (imageBatch);
			// A different mission needs its questions fetched, and OnQuestionsReceived then sets
			// questionsRecieved. Otherwise the playlist is reused: it jumps to the new question
			// index, or, for the same question, no preparation is requested.
			if (roomModel.isDifferentMission) {
				lh.Debug("Landing on different mission");
				var getQuestionsRequest = new GETRequest (){
				transactionID = "LiveBattleAPI_PlayMission_Transaction",
				href = roomModel.mission_url,
				onSuccess = OnQuestionsReceived,
				};
				GET (getQuestionsRequest);
				
			} else {
				if (roomModel.isDifferentQuestion) {
					lh.Debug("Landing on different question: prev {0}, current {1}", roomModel.last_shown_question_index, roomModel.current_question_index);
					playList.GoToQuestion (roomModel.current_question_index);
				} else
					shouldPrepareQuestion = false;
					
				// With the mission unchanged, the questions count as ready straight away.
				questionsRecieved = true;
				TryStartRoomCallback();
			}
		}

		void OnJoinAPIAborted()
		{
			roomManager.isLeaving = true;
			bus.Publish ("cmd://web-socket/foreground", false);       // Disconnect socket
			bus.Publish ("cmd://live-battle/room/join/aborted");
		}
		
		void OnAvatarsDownloadCompleted(RoomModelLite res)
		{
			avatarsDownloaded = true;
			bus.Publish ("cmd://live-battle/room/avatars-ready", res);
			TryStartRoomCallback ();
		}
		
		/// <summary>
		/// Posts an answer using the answer action from the join. The href gets qid and atms query
		/// values, for example base?qid=q1&amp;atms=2500 for question q1 answered in 2500 ms. The
		/// response goes to OnAnswerQuestionResponse first, then to the caller's callback.
		/// </summary>
		public void AnswerQuestion(LiveBattleAnswerActionParameters answerActionParameters, Action<JsonObject> callback)
		{
			LiveBattleAnswerActionParameters finalAnswerActionParameters = answerActionParameters;
			var answerQuestionPostRequest = new POSTRequest ()
			{
				transactionID = "MissionAPI_Transaction",
				action = roomActions.answer,
				onSuccess = (JsonObject jsonObj) => {
					OnAnswerQuestionResponse (jsonObj);
					callback.Invoke (jsonObj);
				}
			};
			answerQuestionPostRequest.action.href = string.Format("{0}?qid={1}&atms={2}", answerHref, answerActionParameters.question_id, answerActionParameters.answer_time_in_ms);
			finalAnswerActionParameters.UpdateDictionaryWithParams (answerQuestionPostRequest.action.parameters);
			POST (answerQuestionPostRequest);
			// The answer-question transaction ends as soon as the POST is issued, not when the
			// response arrives.
			screenHUD.EndTransaction ("transaction://answer-question");
		}
		
		/// <summary>
		/// Only a response carrying a questions array reaches the playlist, and each question is
		/// preprocessed first.
		/// </summary>
		protected void OnAnswerQuestionResponse (JsonObject res)
		{
			if (res.ContainsKey ("questions")) {
				JsonArray questions_array = (JsonArray)res ["questions"];
				for (var i=0; i < questions_array.Count; ++i)
					Preprocess.PreprocessQuestion ((JsonObject)questions_array [i]);
				playList.AnswerQuestionResponse (res);
			}
		}

		/// <summary>
		/// Expects a questions array. The playlist starts at the room's current question index.
		/// </summary>
		protected void OnQuestionsReceived (JsonObject res)
		{
			lh.Debug ("Get questions resp.");
			JsonArray questions_array = (JsonArray)res ["questions"];
			for (var i=0; i < questions_array.Count; ++i)
				Preprocess.PreprocessQuestion ((JsonObject)questions_array [i]);
			playList.Init (res, roomModel.current_question_index);
			
			questionsRecieved = true;
			TryStartRoomCallback ();
		}
		
		/// <summary>
		/// Called after each of the three readiness events, and only the last one to arrive gets
		/// past the check. It then records the mission URL, resets the flags for the next join,
		/// drops the preparation request if the playlist has ended, publishes the join signal and
		/// ends both the join and reconnect transactions.
		/// </summary>
		void TryStartRoomCallback ()
		{
			if (questionsRecieved && avatarsDownloaded && joinResponseRecieved) {
				roomModel.lastMissionUrl = roomModel.mission_url;
				questionsRecieved = false;
				avatarsDownloaded = false;
				joinResponseRecieved = false;
				if (shouldPrepareQuestion && playList.IsEnd)
					shouldPrepareQuestion = false;
				bus.Publish ("cmd://live-battle/room/join", shouldPrepareQuestion);
				screenHUD.EndTransaction ("transaction://live-battle/join", "transaction://client_reconnect");
			}
		}
		
		#region Leave Room
		/// <summary>
		/// Exits the battle without posting a leave request: ends the reconnect transaction, clears
		/// the start model, reports the leave as completed and disconnects the socket.
		/// </summary>
		[Subscribe("cmd://live-battle/room/kicked-out")]
		public void OnKickedOut(){
			screenHUD.EndTransaction ("transaction://client_reconnect");
			bus.Publish ("model://live-battle/start", null);
			bus.Publish ("cmd://live-battle/leave-room/leave/completed");
			bus.Publish("cmd://web-socket/foreground", false); // Disconnect socket	
		}
		
		/// <summary>
		/// Posts the leave request. The local exit runs only in that request's success callback.
		/// </summary>
		[Subscribe ("cmd://live-battle/leave-room/leave")]
		public void OnRoomLeaveSignalRecieved ()
		{
			roomManager.StopAllSfx ();
			OnRoomLeave(resp=> {
				ResetStateAndExitBattle();
			});
		}
		
		/// <summary>
		/// Exits locally right away, without calling the leave action.
		/// </summary>
		[Subscribe ("cmd://live-battle/room/kickout/exit/clicked")]
		public void OnRoomKickoutExitClicked(){
			roomManager.isLeaving = true;
			roomManager.StopAllSfx ();
			ResetStateAndExitBattle();
		}
		
		void ResetStateAndExitBattle(){
			bus.Publish ("model://live-battle/start", null);
			bus.Publish ("cmd://live-battle/leave-room/leave/completed");
			bus.Publish("cmd://web-socket/foreground", false); // Disconnect socket
		}

		void FireLogEvent()
		{
			// Position is the player's 1-based rank in the player list. A current player missing
			// from the list gives 0.
			int position = roomModel.players.IndexOf(roomModel.currentPlayer) + 1;

			LiveBattleStatStopClicked analyticsData = new LiveBattleStatStopClicked (roomModel.subject_code, roomModel.players_count,position);
			bus.Publish("cmd://analytics/log-event", analyticsData.AsDictionary());
		}
		
		/// <summary>
		/// Logs the stop analytics event and marks the room manager as leaving and not animating.
		/// It then posts the leave action from the join response, and the caller's callback runs on
		/// success.
		/// </summary>
		public void OnRoomLeave(Action<JsonObject> OnLeaveSuccess){
			FireLogEvent();
			screenHUD.isInBackgroundMode = false;
			roomManager.isLeaving = true;
			roomManager.isAnimating = false;
			var leaveRoomPostRequest = new POSTRequest ()
			{
				transactionID = "transaction://live-battle/requests/leave-room",
				action = roomActions.leave,
				onSuccess = OnLeaveSuccess
			};
			POST (leaveRoomPostRequest);
		}
		#endregion
	}
}
