/*
 * Opens a WebSocket to the configured socket endpoint plus socketURLPath and feeds each incoming
 * JSON message to the injected WebSocketRouter. Socket events arrive off the main thread, so
 * messages are queued under a lock and Update routes them on the main thread. The router is
 * initialised with this object as its welcome handler, whose callbacks do nothing here.
 */
using Fenremex.Core.IOC;
using Fenremex.Core;
using Fenremex.Core.Logging;
using Fenremex.Core.ZeroQ;
using Fenremex.App.WSS;
using Fenremex.Core.i18n;


using Fenremex.Core.Controls;
using Fenremex.Core.Modelize;

using UnityEngine;

using WebSocketSharp;
using SimpleJson;

using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Fenremex.TDD{

    public class WebsocketTester : MonoBehaviourV2, IWelcome {
        
		WebSocket websocket;

        public string socketURLPath;

        [Inject]
        IConfiguration config;

        [Inject]
        ILocaleConfiguration localeConfig;

        [Inject]
        WebSocketRouter router;

        void IWelcome.GotWelcome ()
        {
        }

        void IWelcome.GotUnauthorized ()
        {
        }

        protected override void AfterAwake()
        {
            router.Init(this);

            // With no path the router is still initialised, but no socket is opened.
            if (string.IsNullOrEmpty(socketURLPath)) {
                logger.Error("socketURL is empty. not connecting to server");
                return;
            }

            // Create a new instance of WebSocket
            websocket = new WebSocket(localeConfig.URL_WSS + socketURLPath);

            websocket.OnOpen += Websocket_OnOpen;
            websocket.OnClose += Websocket_OnClose;
            websocket.OnError += Websocket_OnError;
            websocket.OnMessage += Websocket_OnMessage;

            websocket.ConnectAsync();
        }

        private void connectToUrl(string url) {
            if (websocket != null)
                websocket.CloseAsync();

            // Unlike AfterAwake, this builds the address from a fixed base instead of the
            // configured one, and Connect blocks until the connection opens or fails.
            string sessionUrl = "ws://localhost:8085/v1/node" + url;

            websocket = new WebSocket(sessionUrl);
            websocket.OnOpen += Websocket_OnOpen;
            websocket.OnClose += Websocket_OnClose;
            websocket.OnError += Websocket_OnError;
            websocket.OnMessage += Websocket_OnMessage; 

            websocket.Connect();
        }

        void Websocket_OnOpen(object sender, EventArgs e){
            logger.Debug("WS open");
        }

        void Websocket_OnClose(object sender, CloseEventArgs e){
            logger.Debug("WS close");
        }

        void Websocket_OnError(object sender, ErrorEventArgs e){
            logger.Debug("WS error");
        }

        //the message is JsonString
        Queue<string> messages = new Queue<string>();
        private void Websocket_OnMessage(object sender, MessageEventArgs e){
            lock(messages) {
                messages.Enqueue(e.Data);
            }
        }
    
        private void Update() {

            lock (messages) {

                // At most one message is routed per frame, so three messages arriving together are
                // routed over the next three frames. Routing runs while the lock is held.
                if (messages.Count > 0) {

                    string msg = messages.Dequeue();

                    JsonObject jsonObject = (JsonObject)SimpleJSON.DeserializeObject(msg);

                    router.Route(jsonObject);
                }
            }
            
        }

        void OnDestroy() {
          // CloseAsync starts the close without waiting for it to finish.
          if (websocket != null)
            websocket.CloseAsync();
        }
    }
}
