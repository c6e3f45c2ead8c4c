using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Fenremex.App;
using Fenremex.App.LiveBattle;
using Fenremex.App.Mission;
using Fenremex.App.SplashBattle;
using Fenremex.App.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.Server;

namespace Fenremex.Tests {

	public class BattleTests {

		[Fact]
		public void TheLobbyShowsTheRoomsAndFollowsTheirPlayersOverTheSocket() {
			using (Harness h = new Harness().Boot()) {
				RoomListModel rooms = OpenLobby(h);
				// The ids are compared as an array, so the lobby must list them in this order, not
				// just contain them.
				Assert.Equal(new[] { "r1", "r2" }, rooms.rooms.Select(r => r.id).ToArray());

				using (Rival sam = new Rival(h, "sam", "r2")) {
					// The wait stays inside the using block, so the rival's socket and HTTP client
					// are still open while the lobby's players_count for r2 is checked.
					h.RunUntil(() => rooms.rooms.First(r => r.id == "r2").players_count == 3);
				}
			}
		}

		[Fact]
		public void TwoPlayersPlayARoundTogetherAndTheRoomMovesOnToTheNextRound() {
			using (Harness h = new Harness().Boot()) {
				RoomItemModel r1 = OpenLobby(h).rooms.First(r => r.id == "r1");
				using (Rival sam = new Rival(h, "sam", "r1")) {
					// Heard is registered before the join, so its counters and coinsShown hold
					// only what happens from the join on.
					Heard heard = new Heard(h.Bus);
					LiveRoom room = h.Server.Store.Rooms["r1"];
					User kid = h.Server.Store.UserByLogin("kid");
					// The coins are read before the round so the later assertion can see a rise.
					int coins = kid.total_coins;
					h.RunUntil(() => room.subState == "leader_board");
					// The app joins only after the room's subState reads leader_board.
					Join(r1);

					// The predicate answers the question on screen at every poll and finishes once
					// the room's round counter reaches 2; 90 is passed as the second argument of
					// RunUntil.
					h.RunUntil(() => { heard.Answer(); return room.round == 2; }, 90);

					Assert.Equal(4, kid.practice.Count);
					Assert.True(kid.total_coins > coins);
					// coinsShown gets one entry for each time-up event, read from the app's own
					// row, so this checks both the count of results shown and their order.
					Assert.Equal(new[] { "5", "10", "15" }, heard.coinsShown.ToArray());
					Assert.Equal(1, heard.battleEnds);
					// Seen holds every msg the rival received, so this finds the answer broadcast
					// that carries the app player's id.
					Assert.Contains(sam.Seen, m => (string)m["type"] == "LiveBattlePlayer_Answer" && (string)m["id"] == "player-101");
				}
			}
		}

		[Fact]
		public void LeavingARoomTellsTheServerAndGoesBackToTheLobby() {
			using (Harness h = new Harness().Boot()) {
				RoomItemModel r1 = OpenLobby(h).rooms.First(r => r.id == "r1");
				Heard heard = new Heard(h.Bus);
				Join(r1);
				h.RunUntil(() => heard.roomJoins == 1);

				// The close button on the room header does not leave the room by itself; it opens
				// the leave modal that is awaited next.
				GameObject.Find("RoomScreen(Clone)").GetComponent<RoomScreen>().missionHeader.transform.Find("closeButton").GetComponent<CommandButton>().WhenClicked();
				Transform modal = GameObject.Find("LiveBattleMissionPlayer(Clone)").transform.Find("missionLeaveModal");
				h.RunUntil(() => modal.gameObject.activeInHierarchy);
				modal.Find("btnLeave").GetComponent<ActionButton>().WhenClicked();

				LiveRoom room = h.Server.Store.Rooms["r1"];
				// Success needs both the lobby back on top and no player left in the server's room
				// that is not a bot.
				h.RunUntil(() => Top<RoomsListScreen>() && room.players.All(p => p.is_bot));
			}
		}

		[Fact]
		public void BackFromTheBackgroundTheRoomIsJoinedAgainOverANewSocket() {
			using (Harness h = new Harness().Boot()) {
				RoomItemModel r1 = OpenLobby(h).rooms.First(r => r.id == "r1");
				Heard heard = new Heard(h.Bus);
				Join(r1);
				h.RunUntil(() => heard.starts == 1);

				// The pause and the resume are sent one after the other, with no frames run
				// between them.
				FrameLoop.SendApplicationPause(true);
				FrameLoop.SendApplicationPause(false);

				// Heard was registered after the lobby opened, so welcomes counts only the welcome
				// on the new socket, and a second join event shows the room was joined again.
				h.RunUntil(() => heard.welcomes == 1 && heard.roomJoins == 2);
				// The app's RoomModel still names the same room after the reconnect.
				Assert.Equal("r1", ObjectGraph.main.Get<RoomModel>().id);
			}
		}

		[Fact]
		public void TheOpponentsAreListedByStatusAndATileOpensItsBattlePopup() {
			using (Harness h = new Harness().Boot()) {
				OpenOpponents(h);
				StudentOpponentsScreen screen = ObjectGraph.main.Get<NavigationStackV2>().Peek(0).Resolve<StudentOpponentsScreen>();
				// The three category titles must appear in this order.
				Assert.Equal(new[] { "Challenged you", "Results", "Challenge" }, screen.GetComponentsInChildren<BattleItemCategoryList>().Select(c => Label(c, "Title")).ToArray());

				ActionButton accept = OpenPopup(h, "Daan");

				// The popup's explanation is read before accept is pressed, because the popup is
				// gone once it closes.
				Assert.Equal("Daan challenged you to a splash battle!", Label(GameObject.Find("BattleConfirmPopup(Clone)").GetComponent<BattleConfirmPopup>(), "explanation"));
				accept.WhenClicked();
				// Success needs the popup gone and the splash-battle player on top.
				h.RunUntil(() => !Shown("BattleConfirmPopup") && Top<SplashBattleMissionPlayer>());
			}
		}

		[Fact]
		public void AcceptingAChallengePlaysTheBattleToTheEndScreen() {
			using (Harness h = new Harness().Boot()) {
				OpenOpponents(h);
				Heard heard = new Heard(h.Bus);
				OpenPopup(h, "Daan").WhenClicked();

				// The predicate answers at every poll until the end screen exists; 60 is passed as
				// the second argument of RunUntil.
				h.RunUntil(() => { heard.Answer(); return Shown("BattleEndScreen"); }, 60);

				// The duel is looked up in the server's Store by its key, so the server's recorded
				// status is checked, not just the screen.
				Battles.Duel duel = h.Server.Store.Duels["101/302"];
				Assert.Equal("challenge", duel.status);
				Assert.Equal(5, h.Server.Store.UserByLogin("kid").practice.Count);
			}
		}

		[Fact]
		public void ChallengingSomeoneEndsOnTheHalfTimeScreenAndLeavesTheBattleWaiting() {
			using (Harness h = new Harness().Boot()) {
				OpenOpponents(h);
				Heard heard = new Heard(h.Bus);
				OpenPopup(h, "Lotte").WhenClicked();

				h.RunUntil(() => { heard.Answer(); return Shown("BattleHalfTimeScreenProxy"); }, 60);

				// Challenging leaves the server's duel at waiting, and the end screen must not
				// appear.
				Assert.Equal("waiting", h.Server.Store.Duels["101/301"].status);
				Assert.False(Shown("BattleEndScreen"));
			}
		}

		[Fact]
		public void AnExpiredBattleStopsAtTheExpiredPopup() {
			using (Harness h = new Harness().Boot()) {
				// expires_in is shortened on the Store before the battle is created, so the battle
				// starts with the shorter value.
				h.Server.Store.Battles.expires_in = 2;
				OpenOpponents(h);
				Heard heard = new Heard(h.Bus);
				OpenPopup(h, "Lotte").WhenClicked();
				h.RunUntil(() => heard.question != null);
				// The first question is left unanswered for 2500 ms before answering resumes in
				// the next wait.
				Thread.Sleep(2500);

				h.RunUntil(() => { heard.Answer(); return Shown("BattleExpiredPopup"); });
				// The expired popup must come in place of the half-time screen.
				Assert.False(Shown("BattleHalfTimeScreenProxy"));
			}
		}

		[Fact]
		public void AFinishedBattlesResultIsShownAndAcknowledged() {
			using (Harness h = new Harness().Boot()) {
				OpenOpponents(h);
				OpenPopup(h, "Emma").WhenClicked();
				h.RunUntil(() => Top<BattleResultScreen>());

				BattleEndScreen end = GameObject.Find("BattleResultScreen(Clone)").GetComponentInChildren<BattleEndScreen>();
				Transform next = end.transform.Find("nextModal/nextButton");
				SplashBattleHeader header = end.transform.parent.GetComponentInChildren<SplashBattleHeader>();
				// The wait covers both the next button becoming active and the away panel's XP
				// text settling on its final value.
				h.RunUntil(() => next.gameObject.activeInHierarchy && Label(header.awayPanel, "playerXP") == "353");
				Assert.Equal(4, end.balloonHolder.childCount);
				Assert.Equal("267", Label(header.homePanel, "playerXP"));
				next.GetComponent<ActionButton>().WhenClicked();

				// Pressing next must change the server's duel status and take the result screen
				// off the top.
				h.RunUntil(() => h.Server.Store.Duels["101/303"].status == "challenge" && !Top<BattleResultScreen>());
			}
		}

		static RoomListModel OpenLobby(Harness h) {
			h.SignIn("kid", "kid-pass");
			Tile<BigLiveBattleMissionPanel>(h).button.WhenClicked();
			RoomListModel rooms = ObjectGraph.main.Get<RoomListModel>();
			h.RunUntil(() => Top<RoomsListScreen>() && rooms.rooms.Count > 0);
			return rooms;
		}

		static OpponentsManager OpenOpponents(Harness h) {
			h.SignIn("kid", "kid-pass");
			Tile<SplashBattleMissionPanel>(h).button.WhenClicked();
			OpponentsManager opponents = ObjectGraph.main.Get<OpponentsManager>();
			// Exactly three battle items must be in the model before the list counts as loaded.
			h.RunUntil(() => Top<StudentOpponentsScreen>() && opponents.model.battleItems.Count == 3);
			// The list is asked for more than once as the screen opens; a tap comes after the
			// last answer has landed.
			Stopwatch settle = Stopwatch.StartNew();
			h.RunUntil(() => settle.ElapsedMilliseconds > 1000);
			return opponents;
		}

		/// <summary>
		/// The home's featured tile of that kind, once the featured row shows it.
		/// </summary>
		static T Tile<T>(Harness h) where T : Component {
			T tile = ObjectGraph.main.Get<NavigationStackV2>().Peek(0).Resolve<T>();
			h.RunUntil(() => tile.gameObject.activeInHierarchy);
			return tile;
		}

		/// <summary>
		/// Presses the join button of the room's item in the lobby, which lists the rooms in the
		/// model's order.
		/// </summary>
		static void Join(RoomItemModel room) {
			LiveBattleRoomItem[] items = ObjectGraph.main.Get<NavigationStackV2>().Peek(0).Resolve<RoomsListScreen>().GetComponentsInChildren<LiveBattleRoomItem>();
			// The room's index in RoomListModel picks the matching item, so a room at index 1
			// presses items[1].
			items[ObjectGraph.main.Get<RoomListModel>().rooms.IndexOf(room)].transform.Find("JoinButton").GetComponent<ActionButton>().WhenClicked();
		}

		/// <summary>
		/// Taps the opponent's tile in the list and gives the button of the battle pop-up it opens.
		/// </summary>
		static ActionButton OpenPopup(Harness h, string opponent) {
			// Single throws unless exactly one tile carries that username label.
			BattleItem tile = ObjectGraph.main.Get<NavigationStackV2>().Peek(0).Resolve<StudentOpponentsScreen>().GetComponentsInChildren<BattleItem>().Single(t => Label(t, "username") == opponent);
			tile.commandButton.WhenClicked();
			// The button is looked up only once the popup exists, since GameObject.Find returns
			// null before then.
			h.RunUntil(() => Shown("BattleConfirmPopup"));
			return GameObject.Find("BattleConfirmPopup(Clone)").transform.Find("actionButton").GetComponent<ActionButton>();
		}

		static string Label(Component holder, string child) {
			// Transform.Find returns null for a missing child, so a wrong child name ends in a
			// NullReferenceException rather than an empty string.
			return holder.transform.Find(child).GetComponent<Text>().text;
		}

		static bool Shown(string root) {
			// Unity names an instantiated prefab with a (Clone) suffix, and GameObject.Find only
			// finds active objects, so an inactive popup counts as not shown.
			return GameObject.Find(root + "(Clone)") != null;
		}

		static bool Top<T>() {
			NavigationStackV2 navStack = ObjectGraph.main.Get<NavigationStackV2>();
			// The Count check keeps Peek(0) from being called on an empty stack.
			return navStack.Count > 0 && navStack.Peek(0).Resolve<T>() != null;
		}

		/// <summary>
		/// What the app published on the topics these tests wait for.
		/// </summary>
		sealed class Heard {
			public int roomJoins;
			public int welcomes;
			public int battleEnds;
			public int starts;
			/// <summary>
			/// question keeps the last context shown; each call to Answer acts on it until the next
			/// question/show replaces it.
			/// </summary>
			public MissionContext question;
			public readonly List<string> coinsShown = new List<string>();

			public Heard(Bus bus) {
				bus.Register(this);
			}

			/// <summary>
			/// Answers the question on screen right, as a tap on the right answer does.
			/// </summary>
			public void Answer() {
				if (question != null) question.AnswerAndNext(true);
			}

			[Subscribe("cmd://mission-playlist/question/show")]
			public void QuestionShown(IMissionScreenModel screen) {
				question = screen.context;
			}

			[Subscribe("cmd://live-battle/room/join")]
			public void RoomJoined() {
				roomJoins++;
			}

			[Subscribe("cmd://live-battle/room/start")]
			public void Started() {
				starts++;
			}

			[Subscribe("cmd://web-socket/got-welcome")]
			public void Welcomed() {
				welcomes++;
			}

			/// <summary>
			/// The coins on our own row of the room when a question's results have been shown.
			/// </summary>
			[Subscribe("cmd://live-battle/header/room/time-up")]
			public void ResultsShown() {
				// Single throws unless exactly one player display has a model and is marked as the
				// current player.
				LiveBattlePlayerDisplay row = GameObject.Find("RoomScreen(Clone)").GetComponentsInChildren<LiveBattlePlayerDisplay>().Single(d => d.model != null && d.isCurrentPlayer);
				coinsShown.Add(row.transform.Find("Coins/txtCoinAmount").GetComponent<Text>().text);
			}

			[Subscribe("cmd://live-battle/coinshower/end")]
			public void BattleEnded() {
				battleEnds++;
			}
		}

		/// <summary>
		/// A second player on another device: a plain socket client that joins a room over HTTP,
		/// says it is ready and answers each question it is shown.
		/// </summary>
		sealed class Rival : IDisposable {
			/// <summary>
			/// A ConcurrentBag is used because Receive adds to it on a pool thread while the test
			/// thread reads it.
			/// </summary>
			public readonly ConcurrentBag<JsonObject> Seen = new ConcurrentBag<JsonObject>();

			readonly ClientWebSocket socket = new ClientWebSocket();
			readonly HttpClient http = new HttpClient();
			readonly CancellationTokenSource stop = new CancellationTokenSource();
			/// <summary>
			/// The base address comes from the environment, so the rival reaches the same server as
			/// the app.
			/// </summary>
			readonly string server = Environment.GetEnvironmentVariable("FENREMEX_SERVER");
			readonly string room;
			string roundId;
			int questionIndex;

			public Rival(Harness h, string username, string room) {
				this.room = room;
				http.DefaultRequestHeaders.Add("Authorization", "Bearer " + h.Server.Store.IssueToken(h.Server.Store.UserByLogin(username)).access_token);
				socket.ConnectAsync(new Uri(server.Replace("http", "ws") + "/v1/node?client_socket_id=" + username + "-device"), stop.Token).Wait();
				// The socket is connected before the join is posted, and the join carries the same
				// client_socket_id that Socket.Accept records as the connection's clientId.
				Post("/join", "client_socket_id=" + username + "-device");
				Task.Run(Receive);
			}

			async Task Receive() {
				byte[] buffer = new byte[65536];
				while (!stop.IsCancellationRequested) {
					WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), stop.Token);
					if (result.MessageType == WebSocketMessageType.Close) return;
					// Each ReceiveAsync result is parsed as one whole envelope, and only its msg
					// part is kept.
					JsonObject msg = (JsonObject)JsonNode.Parse(Encoding.UTF8.GetString(buffer, 0, result.Count))["msg"];
					Seen.Add(msg);
					string type = (string)msg["type"];
					if (type == "LiveBattleRoom") {
						roundId = (string)msg["current_round_id"];
						questionIndex = (int)msg["current_question_index"];
						// The room snapshot sets the round and question index that every later
						// answer is built from, and then the rival reports client_ready for the
						// node_id the server sent.
						await Send("{\"action\":\"client_ready\",\"node_id\":\"" + msg["node_id"] + "\",\"msg\":{}}");
					} else if (type == "LiveBattleRoom_StartClient") {
						Answer();
					} else if (type == "LiveBattleRoom_ShowQuestion") {
						questionIndex = (int)msg["current_question_index"];
						Answer();
					}
				}
			}

			void Answer() {
				// The question id is built from the index, so index 0 sends m4-q1 and index 2
				// sends m4-q3; the rival always claims a correct answer in 1500 ms.
				Post("/answer", "question_index=" + questionIndex + "&round_id=" + roundId + "&question_id=m4-q" + (questionIndex + 1) + "&is_correct=True&answer_time_in_ms=1500");
			}

			Task Send(string frame) {
				return socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(frame)), WebSocketMessageType.Text, true, stop.Token);
			}

			void Post(string action, string form) {
				HttpContent body = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
				// The POST is waited on, so the receive loop reads no further message until the
				// server has replied.
				http.PostAsync(server + "/api/v2/game/live-battle/rooms/" + room + action, body).Wait();
			}

			public void Dispose() {
				// Cancelling first stops the receive loop before the HTTP client and the socket
				// are disposed.
				stop.Cancel();
				http.Dispose();
				socket.Dispose();
			}
		}
	}
}
