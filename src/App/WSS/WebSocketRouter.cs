/*
 * Buffers raw websocket frames and processes them one at a time on Update. For each frame it
 * decodes the JSON, sends an ack on the bus, and updates two state flags. It then drops
 * live-battle messages that arrive before the room or start-client message, and otherwise routes
 * the message by type to a bus topic or to the IWelcome target. OnDisconnect clears both flags, so
 * after a reconnect filtering starts again from the beginning.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Fenremex.Core.IOC;
using SimpleJson;
using Fenremex.App.WSSHandlers;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;

namespace Fenremex.App.WSS
{
    [Singleton]
    public class WebSocketRouter
    {
        Dictionary<string, WebSocketMessageTuple> reflectorDictionary;
        /// <summary>
        /// Shared between OnMessage and Update; every access goes through lock(messages).
        /// </summary>
        Queue<string> messages = new Queue<string>();
        Bus bus;
        IWelcome target;
        /// <summary>
        /// Set once a LiveBattleRoom_StartClient message is dequeued, and cleared again by
        /// OnDisconnect.
        /// </summary>
        bool gotStartClient;
        bool gotLiveBattleRoom;
        SmartLogger logger = SmartLogger.GetLogger<WebSocketRouter>();

        /// <summary>
        /// While gotStartClient is false, these types are dropped even if the room message has
        /// already arrived.
        /// </summary>
        List<string> preStartClientBlacklist = new List<string> 
        { 
            "LiveBattleRoom_ShowQuestion",
            "LiveBattleRoom_All_Answered",
            "LiveBattleRoom_Reward",
        };
        /// <summary>
        /// While gotLiveBattleRoom is false, these types are dropped; this is checked before the
        /// start-client list.
        /// </summary>
        List<string> preLiveBattleRoomBlacklist = new List<string> 
        { 
            "LiveBattleRoom_ShowQuestion", 
            "LiveBattleRoom_All_Answered", 
            "LiveBattleRoom_Reward", 
            "LiveBattlePlayer_Join",
            "LiveBattlePlayer_Answer",
            "LiveBattlePlayer_Leave",
            "LiveBattleRoom_Reward"
        };

        [Inject]
        public WebSocketRouter(Bus bus)
        {
            this.bus = bus;
            this.reflectorDictionary = new Dictionary<string, WebSocketMessageTuple>();

            reflectorDictionary.Add("LiveBattleRoom", new WebSocketMessageTuple("cmd://live-battle/room-item", typeof(LiveBattle.RoomItemModel)));
            reflectorDictionary.Add("LiveBattleMissionHeader", new WebSocketMessageTuple("cmd://live-battle/mission-header", typeof(LiveBattle.LiveBattle_MissionHeaderModel)));
        }

        /// <summary>
        /// Must be called before a WssWelcome or Unauthorized message is routed, because Route
        /// calls target directly.
        /// </summary>
        public void Init(IWelcome target)
        {
            this.target = target;
        }

        public void OnMessage(string messageData)
        {
            lock(messages)
            {
                messages.Enqueue(messageData);
            }
        }

        /// <summary>
        /// After this call, the room and start-client messages must arrive again before blacklisted
        /// types pass.
        /// </summary>
        public void OnDisconnect()
        {
            this.gotStartClient = false;
            this.gotLiveBattleRoom = false;
        }        

        public void Update()
        {
            lock(messages)
            {
                // Each call to Update handles at most one message, so a backlog drains at one
                // message per call.
                if(messages.Count > 0)
                {
                    string msg = messages.Dequeue();
                    JsonObject obj = (JsonObject)SimpleJSON.DeserializeObject(msg);
                                        
                    JsonObject data;                    
                    // not all messages are double decoded ...
                    if(obj["msg"] is string)
                    {
                        // When msg holds a JSON string, it is parsed a second time to get the
                        // object.
                        data = (JsonObject)SimpleJSON.DeserializeObject((string)obj["msg"]);
                    }
                    else
                    {
                        data = (JsonObject)obj["msg"];
                    }                                        

                    logger.Debug("Dequeing message: Data: {0} {1}", data, obj["ack"]);
                    
                    // The ack is published before filtering, so dropped messages are acknowledged
                    // too. For an ack of 42 this produces {"action": "ack", "msg": "42"}.
                    string ack = "{\"action\": \"ack\", \"msg\": \"" + obj["ack"] + "\"}";
                    bus.Publish("cmd://websocket/send", ack);

                    string type = (string)data["type"];
                    // The flags are set before ShouldHandleMessage runs, so the LiveBattleRoom and
                    // StartClient messages themselves are routed.
                    if(type == "LiveBattleRoom") { 
                        this.gotLiveBattleRoom = true;
                    }
                    
                    if(type == "LiveBattleRoom_StartClient")
                    {
                        this.gotStartClient = true;
                    }

                    if(ShouldHandleMessage(type))
                    {
                        Route(data);
                    }
                    else
                    {
                        logger.Debug("Not handling message of type: {0} in current state", type);
                    }
                }
            }
        }

        /// <summary>
        /// Public and unfiltered: calling it directly skips the blacklist checks and sends no ack.
        /// </summary>
        public void Route(JsonObject obj)
        {
            string type = (string)obj["type"];
            // Payloads differ by case: some topics get the raw JsonObject, some get a typed model
            // from SimpleJSON, the delete cases get only the id string, and some get no payload.
            switch(type)
            {
                case "LiveBattleRoomItem":
                    bus.Publish("cmd://live-battle/room-item", obj);
                    break;

                // Create RoomItem & Update
                case "LiveBattleRoom":
                    bus.Publish("cmd://live-battle/room", obj);
                    break;

                case "LiveBattleRoom_KickedOut":
                    bus.Publish("cmd://live-battle/room/kicked-out");
                    break;

                case "LiveBattleRoom_Update":
                    bus.Publish("cmd://live-battle/room/update", obj);
                    break;

                case "LiveBattleRoomItem_Update":
                    bus.Publish("cmd://live-battle/room-item-update", obj);
                    break;

                case "LiveBattleRoomItem_Coins":
                    bus.Publish("cmd://live-battle/room/coins", SimpleJSON.DeserializeObject<LiveBattle.JackpotUpdateModel>(obj));
                    break;

                case "LiveBattleRoomItem_Delete":
                    bus.Publish("cmd://live-battle/room-item-delete", obj["id"].ToString());
                    break;

                case "LiveBattleMissionHeader":
                    bus.Publish("cmd://live-battle/mission-header", SimpleJSON.DeserializeObject<LiveBattle.LiveBattle_MissionHeaderModel>(obj));
                    break;

                // Create Player & Update
                case "LiveBattlePlayer_Join":
                    bus.Publish("cmd://live-battle/player", obj);            
                    break;

                // Player answer
                case "LiveBattlePlayer_Answer":
                    bus.Publish("cmd://live-battle/player-update", obj);            
                    break;

                case "LiveBattlePlayer_Leave":
                    bus.Publish("cmd://live-battle/player-delete", obj["id"].ToString());
                    break;

                case "LiveBattleRoom_Reward":
                    bus.Publish("cmd://live-battle/room-rewards", obj);
                    break;

                case "LiveBattleRoom_All_Answered":
                    bus.Publish("cmd://live-battle/room-all-answered");
                    break;

                case "LiveBattleRoom_NextRound":
                    bus.Publish("cmd://live-battle/room-next-round");
                    break;

                case "LiveBattleRoom_ShowQuestion":
                    bus.Publish("cmd://live-battle/room/show-question", obj);
                    break;

                case "LiveBattleRoom_TimerUpdate":
                    bus.Publish("cmd://live-battle/timebar/update", obj);
                    break;

                case "LiveBattleRoom_StartClient":
                    bus.Publish("cmd://live-battle/room/start", SimpleJSON.DeserializeObject<LiveBattle.StartScreenModel>(obj));
                    break;

                case "WssWelcome":
                    target.GotWelcome();
                    break;

                case "Unauthorized":
                    target.GotUnauthorized();
                    break;

                case "WssConnect":
                    // Accepted with no action, so it does not fall through to the warning.
                    break;
 
                default:
                    logger.Warning("Unhandled type: {0}", type);
                    break;
            }
        }

        /// <summary>
        /// Example: LiveBattlePlayer_Join before any LiveBattleRoom returns false. After the room
        /// message it returns true, because Join is absent from the start-client list.
        /// LiveBattleRoom_ShowQuestion stays false until StartClient has also arrived.
        /// </summary>
        bool ShouldHandleMessage(string type)
        {
            if(!gotLiveBattleRoom && preLiveBattleRoomBlacklist.Contains(type))
            {
                return false;
            }

            if(!gotStartClient && preStartClientBlacklist.Contains(type))
            {
                return false;
            }

            return true;
        }
        
    }
}
