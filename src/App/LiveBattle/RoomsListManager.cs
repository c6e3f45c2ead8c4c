/*
 * Loads the live-battle room list and keeps it current from socket messages. The GetRooms response
 * replaces the list model, attaches the room images, announces the list and stores the socket
 * actions. Those actions are used to subscribe once the list UI is ready, and to unsubscribe on
 * battle start or back navigation. Room add and update messages modelize the room, add it to the
 * list model and download its image only when the URL changed.
 */
using Fenremex.Core.Network;
using Fenremex.Core.IOC;
using UnityEngine;
using Fenremex.Core.Network.GameServices;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Communicators;
using Fenremex.Core.Logic;
using Fenremex.Core.Managers;
using SimpleJson;
using Fenremex.Core.DataStructures;
using Fenremex.App.WSS;
using Fenremex.App.User;
using Fenremex.Core.Modelize;
using Fenremex.Core;
using Fenremex.Core.DynamicScreen;
using Fenremex.Core.Logging;
using System.Collections.Generic;
using Fenremex.Core.i18n;

namespace Fenremex.App.LiveBattle
{
	[Singleton]
	public class RoomsListManager : BaseAPIManager
	{
		Bus bus;
		WebSocketActions webSocketActions;
		IModelizer modelizer;
		RoomListModel model;

		[Inject]
		public RoomsListManager(Bus bus, 
			Babel babel,
			[Inject("SafestOAuth2")]
		IApiService apiService, 
		[Inject("ContentNavigation")]
		IImageDownloader imageDownloader, 
		[Inject]
		IModelizer modelizer, 
		[Inject]
		RoomListModel model,
		ScreenHUD screenHUD)
			:
			base(screenHUD, apiService, imageDownloader)
		{
			this.modelizer = modelizer;
			this.model = model;
			this.bus = bus;
			bus.Register(this);
		}

		[Subscribe("model://current/user/changed")]
		public void WhenScreenLoaded (BaseUser user)
		{
			// Room items cached for the previous user are dropped whenever the current user
			// changes.
			modelizer.FlushCache<RoomItemModel>();

			var child = user as ChildUser;
			if (child == null)
			{
				return;
			}
		}

		public void GetRooms ()
		{
			var getRoomsReq = new GETRequest()
			{
				onSuccess = OnRoomsListRecieved,
				transactionID = "transaction://live-battle/requests/get-rooms",			
				href = "/v2/game/live-battle/rooms",
				assetInfos = new AssetInfo[] 
				{
					new AssetInfo { list_key = "rooms", image_url_keys = new string[] { "image_url" } },
				}
			};

			this.GET (getRoomsReq);
		}

		void OnRoomsListRecieved(JsonObject res)
		{
			// Clearing first keeps rooms missing from the new response from staying. The
			// dictionary is then built from the fresh list.
			model.Clear();

			modelizer.Modelize<RoomListModel>(model, res);

			model.InitializeDictionary();

			for (int i = 0; i < model.rooms.Count; i++)
			{
				RoomItemModel room = model.rooms[i];
				room.image_url_sprite = imageDownloader.GetImage(room.image_url);
			}

			bus.Publish("model://live-battle/room-list-initialized");

			//Getting web socket actions from res
			webSocketActions = SimpleJSON.DeserializeObject<WebSocketActions>((JsonObject)res["wss_actions"]);

		}

		[Subscribe("cmd://live-battle/room-list-ui-initialized")]
		public void OnRoomsListUIInitialized ()
		{
			bus.Publish("cmd://websocket/subscribe", webSocketActions.lobby);
			bus.Publish("cmd://websocket/subscribe", webSocketActions.detailed_lobby);
		}

		[Subscribe("cmd://live-battle/start")]
		public void OnBattleStart ()
		{
			// Only the detailed lobby is dropped on start. The lobby subscription remains until
			// back navigation.
			bus.Publish("cmd://websocket/unsubscribe", webSocketActions.detailed_lobby);
			bus.Publish("cmd://web-socket/foreground", true);
		}

		[Subscribe("cmd://navigation/back")]
		public void OnNavigationBack()
		{
			bus.Publish("cmd://websocket/unsubscribe", webSocketActions.lobby);
			bus.Publish("cmd://websocket/unsubscribe", webSocketActions.detailed_lobby);
		}

		[Subscribe("cmd://live-battle/room-item-delete")]
		public void OnRoomDeleted(string id)
		{
			model.TryDelete(id);
			bus.Publish("cmd://live-battle/room-delete-ui", id);
		}

		[Subscribe("cmd://live-battle/room-item-update")]
		public void OnRoomUpdateRecieved (JsonObject roomUpdateData)
		{
			RoomItemModel room = modelizer.Modelize<RoomItemModel>(roomUpdateData);
			model.TryAdd(room);

			// The UI update below goes out with the current sprite. If the URL changed, a second
			// update follows when the download completes.
			DownloadImageIfNeeded(room);

			bus.Publish("cmd://live-battle/room-update-ui", room);
		}

		[Subscribe ("cmd://live-battle/room-item")]
		public void OnRoomAdded (JsonObject roomData)
		{
			RoomItemModel room = modelizer.Modelize<RoomItemModel>(roomData);
			model.TryAdd(room);

			// Added rooms publish no UI update of their own; one is sent only when an image
			// download finishes.
			DownloadImageIfNeeded(room);
		}

		void DownloadImageIfNeeded (RoomItemModel room)
		{
			if (!room.IsImageUrlChanged)
			{
				return;
			}

			var batch = new Batch(new string[] { room.image_url },
				() =>
				{
					room.image_url_sprite = imageDownloader.GetImage(room.image_url);
					bus.Publish("cmd://live-battle/room-update-ui", room);
				});

			imageDownloader.Download(batch);
		}
	}    
}
