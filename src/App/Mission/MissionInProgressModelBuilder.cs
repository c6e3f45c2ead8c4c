/*
 * Turns a server JSON object into a MissionInProgressModel. It then replaces the suggested mission
 * with a node that the tree manager builds from the same JSON. When that node needs it, an image
 * download is queued so the sprite is filled in once the batch finishes.
 */
using SimpleJson;
using SimpleJson.Lazy;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;

namespace Fenremex.App.Mission
{
    [Singleton]
    public class MissionInProgressModelBuilder
    {
        [Inject]
        public MissionInProgressModelBuilder()
        {
        }

        [Inject]
        private TreeNodeManager treeManager;

        [Inject("ContentNavigation")]
        private IImageDownloader imageDownloader;


        public MissionInProgressModel Build(JsonObject data)
        {
            var model = SimpleJSON.DeserializeObject<MissionInProgressModel>(data);

            PrepareSuggestedMission(model, data);

            return model;
        }

        private void PrepareSuggestedMission(MissionInProgressModel mip, JsonObject data)
        {
            var tmp = mip.suggested_mission;
            if (tmp == null)
            {
                return;
            }
            // this is an expansion for the mission model, specifically item model ...
            tmp = mip.suggested_mission = (MissionItemModel)treeManager.CreateOrUpdateNode( (JsonObject)data["suggested_mission"], null);

            if (tmp.needImageDownload == false)
            {
                return;
            }

            // tmp is captured by the callback, so the sprite is written into that same node.
            var batch = new Batch(new[] { tmp.image_url }, () =>
            {
                tmp.image_url_sprite = this.imageDownloader.GetImage(tmp.image_url);
            });
            this.imageDownloader.Download(batch);
        }
    }
}
