/*
 * Drives the live-battle screen as a state machine over the initial, show, answer and leaderboard
 * states, and only the current state is registered on the bus. LiveBattleAPI publishes a join
 * signal when the room is ready. The player then applies the timebar model, prepares the current
 * question or skips preparation, and sends client_ready over the websocket. Reconnects run through
 * the background and welcome signals: a reconnect transaction begins, the API switches to a
 * passive join, and a client_reconnect message is sent. Three screen builders are swapped with
 * wipe animations, and going back posts a leave request unless a leave is already under way.
 */
using Lk;
using Fenremex.App.Mission;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core.Network;
using Fenremex.Core.ZeroQ;
using SimpleJson;
using Fenremex.Core.Modelize;
using UnityEngine;
using System.Linq;
using Fenremex.Core.i18n;
using JetBrains.Annotations;

namespace Fenremex.App.LiveBattle
{
	public class LiveBattleMissionPlayer : MonoBehaviourV2, IWorkflowScreen, IStateManager
	{
		[Inject]
		IConfiguration config;
		[Inject]
		private Babel babel;
		[Inject]
		private ScreenHUD screenHUD;
		[Inject]
		NavigationStackV2 navStack;
		[Inject]
		RoomModel roomModel;
		[Inject]
		internal ITimelineManager timeline;
		[Inject]
		RoomManager roomManager;
		[Inject]
		LiveBattleAPI liveBattleApi;
		[Inject]
		MissionPlaylist missionPlaylist;
		[Inject]
		IModelizer modelizer;
		
		public RoomItemModel roomItemModel;
		
		[InjectComponent("missionLeaveModal")]
		LeaveRoomModal leaveRoomModal;
		[InjectComponent("kickoutPopup")]
		LiveBattleKickoutPopup kickoutPopup;
		[InjectComponent("timebar")]
		internal LiveBattle_TimeBar timebar;
		[InjectComponent("timesUpScreen")]
		internal TimeUpScreen timesUpScreen;
		
		// Question Fields
		internal bool missionEnded;

		public long currentTotalQuestionTime;
		public ScreenBuilder roomScreen;
		public ScreenBuilder countdownScreen;
		public ScreenBuilder liveBattleQuestionScreen;
		/// <summary>
		/// The screen shown last. SetCurrentScreen wipes it out when a different screen is chosen.
		/// </summary>
		ScreenBuilder currentScreen;
		[Inject]
		private LiveBattleAPI liveBattleAPI;
		AbstractState currentState;
		InitialState initialState;
		ShowState showState;
		AnswerState answerState;
		LeaderboardState leaderboardState;
		
 		#region IWorkflowScreen
		/// <summary>
		/// On back navigation: restores menu music and detaches the current state from the bus.
		/// Unless a leave is already under way, it posts the leave request and disconnects the
		/// socket on success.
		/// </summary>
		void IWorkflowScreen.WhenBack ()
		{
			bus.Publish ("cmd://music/play", (object)"sfx://music/menu");
			bus.UnRegister (currentState);
			if (!roomManager.isLeaving) {
				liveBattleApi.OnRoomLeave (res=>{
					bus.Publish ("model://live-battle/start", null);
					bus.Publish("cmd://web-socket/foreground", false); // Disconnect socket
				});
			}
			screenHUD.isInBackgroundMode = false;
		}

		string IWorkflowScreen.GetPreferredTransition ()
		{
			return "WipeOutToBottom";
		}
 		#endregion
		
		#region WorkflowScreen
		/// <summary>
		/// States are created last, after the three screens are built and the overlays hidden.
		/// </summary>
		protected override void AfterAwake ()
		{
			roomScreen.Build ();
			liveBattleQuestionScreen.Build ();
			countdownScreen.Build ();
			leaveRoomModal.gameObject.SetActive (false);
			kickoutPopup.gameObject.SetActive (false);
			timesUpScreen.gameObject.SetActive (false);
            InitializeStates ();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			Resources.UnloadUnusedAssets();
		}
		#endregion
		
		#region ScreenTransition
		/// <summary>
		/// The wipe-out runs only when the screen changes. Choosing the current screen again leaves
		/// it in place.
		/// </summary>
		void SetCurrentScreen (ScreenBuilder screenToShow)
		{
			if (currentScreen != null && currentScreen != screenToShow) {
				currentScreen.SetTrigger ("WipeOutToBottom");
			}
			currentScreen = screenToShow;
		}
		#endregion
		
		#region RoomCallbacks
		/// <summary>
		/// Clears the room's queued work and begins a reconnect transaction. LiveBattleAPI ends
		/// that transaction once the room is ready again.
		/// </summary>
		[Subscribe ("cmd://the-app/in-background")]
		public void OnAppWentInBackground()
		{
			roomManager.queueManager.Clean();
			screenHUD.isInBackgroundMode = false;
			screenHUD.BeginTransaction("transaction://client_reconnect");
		}
		
		/// <summary>
		/// After a websocket welcome, the API is set to await only room-state data, skipping the
		/// join POST. A client_reconnect message is then sent for the room's node.
		/// </summary>
		[Subscribe ("cmd://web-socket/got-welcome")]
		public void OnGotWelcomeAgain(){
			liveBattleApi.JoinRoomPassive();
			SendClientReconnectMessage ();
		}
		
		[Subscribe ("cmd://live-battle/state-manager/go-to/start-state")]
		public void OnStartState ()
		{
			GoToState (Initial);
		}
		
		/// <summary>
		/// A player whose state is not "thinking" marks XP as absorbed. If preparation is
		/// requested, client_ready is sent once the current playlist item finishes preparing;
		/// otherwise it is sent at once.
		/// </summary>
		[Subscribe ("cmd://live-battle/room/join")]
		public void OnRoomReady (bool shouldPrepareQuestion)
		{
			SetRoomState ();
			Resources.UnloadUnusedAssets();
			if(roomModel.currentPlayer.state != "thinking") {
				roomManager.isXpAbsorbed = true;
			}
			if (shouldPrepareQuestion) {
				PlayItem item = missionPlaylist.currentItem;
				item.Prepare (OnStatusChange);
			} else {
				OnStatusChange(null);
			}
		}
		
		[Subscribe ("cmd://live-battle/room-next-round")]
		public void OnNextRound(){
			liveBattleApi.JoinRoomPassive();
		}
		
		/// <summary>
		/// Sends the same client_ready message for the room's node, whether it runs after
		/// preparation or directly.
		/// </summary>
		void OnStatusChange (PlayItem item)
		{
			JsonObject req = new JsonObject{{"action", "client_ready"}, 
			{"node_id", roomModel.node_id},
			{"msg", new JsonObject{}}
			};
			bus.Publish ("cmd://websocket/send", req.ToString ());
		}
		
		void SetRoomState ()
		{
			// Since a screenshot injection will block incoming data from the server, we need to block it when inside LB to avoid problems
			screenHUD.isInBackgroundMode = true;

			// The timebar gets the room's remaining and total seconds, plus the signals to fire at
			// three seconds left and at zero.
			bus.Publish ("cmd://live-battle/header/apply-model", new LiveBattle_TimeBarModel () {
				seconds_left = roomModel.seconds_left,
				total_seconds = roomModel.total_seconds,
				depletedSignal = "cmd://live-battle/header/answer/time/up",
				threeSecRemainingSignal = "cmd://live-battle/header/answer/time/3-sec-remaining"
			});
		}
		
		void SendClientReconnectMessage ()
		{
			logger.Debug ("Send Reconnect Message");
			JsonObject req = new JsonObject{{"action", "client_reconnect"}, 
			{"node_id", roomModel.node_id},
			{"msg", new JsonObject{}}};
			bus.Publish ("cmd://websocket/send", req.ToString ());
		}
		#endregion
		
		#region ScreenShow
		/// <summary>
		/// False only when the question is unchanged and the question screen is already current.
		/// </summary>
		public bool ShouldShowQuestionScreen ()
		{
			return roomModel.isDifferentQuestion || this.currentScreen != this.liveBattleQuestionScreen;
		}
		
		/// <summary>
		/// Shared by the question and leaderboard screens. The very first screen shown jumps to its
		/// end pose instead of animating in.
		/// </summary>
		internal bool isFirstTime = true;
		public void ShowQuestionScreen ()
		{
			SetCurrentScreen (liveBattleQuestionScreen);
			if(isFirstTime)
				liveBattleQuestionScreen.GetComponent<Animator>().Play("WipeInEnd");
			else
				liveBattleQuestionScreen.SetTrigger ("WipeInFromBottom");	
			
			isFirstTime = false;
		}
		
		public void ShowLeaderboardScreen ()
		{
			var prev = this.currentScreen;
			SetCurrentScreen (roomScreen);
			// Showing the leaderboard again also jumps to the end pose, since SetCurrentScreen
			// triggered no wipe-out for it.
			if(isFirstTime || prev == roomScreen)
				roomScreen.GetComponent<Animator>().Play("WipeInEnd");
			else
				roomScreen.SetTrigger ("WipeInFromBottom");
			isFirstTime = false;
		}
		
		public void ShowCountdownScreen ()
		{
			bus.Publish("cmd://analytics/log-event",new LiveBattleStatNextRoundSeen().AsDictionary());
			SetCurrentScreen (countdownScreen);
			// The countdown screen is rebuilt on every show before its animation and countdown
			// start.
			countdownScreen.Build();
			countdownScreen.SetTrigger ("WipeInFromBottom");
			bus.Publish ("cmd://live-battle/countdown/start");
		}
		
		public void ShowTimeupScreen() {
			timesUpScreen.gameObject.SetActive (true);
		}

		public void HideTimeupScreen() {
			timesUpScreen.gameObject.SetActive (false);
		}
		#endregion
		
		#region LeaveRoom
		[Subscribe ("cmd://live-battle/leave-modal/open")]
		public void OnOpenLeaveModal(){
			leaveRoomModal.gameObject.SetActive (true);
		}
		
		[Subscribe ("cmd://live-battle/room/kickout/popup/open")]
		public void OnOpenKickoutPopup(){
			kickoutPopup.gameObject.SetActive (true);
		}
		#endregion
		
		#region QuestionSetCallback
		[Subscribe("cmd://live-battle/room/start")]
		public void OnLiveBattleStart(StartScreenModel model)
		{
			logger.Debug("LiveBattleMissionPlayer, SignalsWebSocket.cmd_LiveBattle_StartClient, screen=" + model.screen);
			
			// The start model chooses the leaderboard or show state. While the leaderboard is on
			// its new-round screen, a leaderboard target only consumes that flag and nothing else
			// changes.
			AbstractState stateToGo = model.IsToLeaderboard ? Leaderboard : Show;

			if (IsToLeaderBoardAndPlayerInNewRoundCountdown (stateToGo))
			{
				return;
			}
			GoToState (stateToGo);
			bus.Publish ("cmd://live-battle/screen/push");
		}
		/// <summary>
		/// Returns true at most once per new-round screen, because it clears the flag when it does.
		/// </summary>
		bool IsToLeaderBoardAndPlayerInNewRoundCountdown (AbstractState stateTarget)
		{
			var leaderboardState = Leaderboard as LeaderboardState;
			if (leaderboardState.IsNewRoundScreen && stateTarget == Leaderboard) {
				leaderboardState.IsNewRoundScreen = false;
				return true;
			}
			return false;
		}
		#endregion
		
		[Subscribe ("cmd://live-battle/room/show-question")]
		public void OnShowQuestionWSSSignal (JsonObject obj)
		{
			// The socket payload is merged into the room model before the show state is entered.
			modelizer.Modelize<RoomModel> (roomModel, obj);
			GoToState (Show);
		}
		#region States
		public AbstractState Current {
			get { return this.currentState; }
		}
		
		public AbstractState Initial {
			get { return this.initialState; }
		}
		
		public AbstractState Show {
			get { return this.showState; }
		}

		public AbstractState Answer {
			get { return this.answerState; }
		}
		
		public AbstractState Leaderboard {
			get { return this.leaderboardState; }
		}
		
		/// <summary>
		/// Going to the state that is already current skips OnExit and unregistration, but still
		/// runs OnEnter and registration.
		/// </summary>
		public void GoToState(AbstractState state)
		{
			logger.Debug ("GoToState: {0}", state);
			if(currentState != state)
			{
				bus.UnRegister(currentState);
				currentState.OnExit();
			}
			currentState = state;
			currentState.OnEnter();
			bus.Register(currentState);
		}

		/// <summary>
		/// Each state gets this player and is resolved by the graph for injection. Initial is
		/// entered and registered directly rather than through GoToState, since no current state
		/// exists yet to exit.
		/// </summary>
		void InitializeStates ()
		{
			initialState = new InitialState (this);
			showState = new ShowState (this);
			answerState = new AnswerState (this);
			leaderboardState = new LeaderboardState (this);
			
			graph.Resolve (initialState);
			graph.Resolve (showState);
			graph.Resolve (answerState);
			graph.Resolve (leaderboardState);
		
			currentState = initialState;
			initialState.OnEnter();
			bus.Register(initialState);
		}
		#endregion
	}
}
