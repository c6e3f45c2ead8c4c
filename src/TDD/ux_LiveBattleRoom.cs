/*
 * Test harness that loads a room-contents JSON test case. It resets the room model and cached
 * player models, then downloads every player's avatar as one batch. Only when the batch finishes
 * does it publish the mission message and refresh the room UI. The JSON is kept in a field between
 * the start of the download and its completion callback.
 */
namespace Fenremex.TDD
{
    using SimpleJson;
    using Fenremex.Core.IOC;
    using Fenremex.Core.Modelize;
    using Fenremex.Core.Network;
    using System;
    using App.LiveBattle;
    using System.Collections.Generic;

    public class ux_LiveBattleRoom : ComponentTester<JsonObject>
    {
        [Inject]
        private RoomManager roomScreenManager;

        [Inject]
        private RoomModel roomModel;

        private JsonObject json;

        [Inject]
        private IModelizer modelizer;

        [Inject("ImageCache20")]
        private IImageDownloader imageDownloader;

        protected override string TestCaseURL
        {
            get
            {
                return "/live-battle/room-contents";
            }
        }

        protected override void AfterAwake()
        {
            base.AfterAwake();
            // Caps this test scene at 60 frames per second.
            UnityEngine.Application.targetFrameRate = 60;
        }

        private void ApplyModel(JsonObject json)
        {
            this.json = json;
            // Resets the room model and the PlayerModel cache before each test case is applied.
            this.roomModel.Cleanup();
            modelizer.FlushCache<PlayerModel>();
            List<string> urls = new List<string>();
            JsonArray players = ((JsonArray)json["players"]);
            foreach (JsonObject player in players)
            {
                // Expects "players" to be an array of objects, each with an avatar_url entry.
                urls.Add(player["avatar_url"].ToString());
            }

            Batch batch = new Batch(urls.ToArray(), new Action(this.OnBatchDownloaded));
            imageDownloader.Download(batch);
        }

        private void OnBatchDownloaded()
        {
            // The flag is set before the mission message is published and the UI is refreshed.
            this.roomScreenManager.isXpAbsorbed = true;
            bus.Publish("cmd://live-battle/on-mission-recieved", this.json);
            this.roomScreenManager.RefreshUI();
        }
    }
}
