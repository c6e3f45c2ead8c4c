/*
 * Turns one API JSON response into tree nodes and downloads their audio and images. When every
 * expected download batch has finished, it runs a completion step. Init must be called first: it
 * sets the node to navigate to and download_counter, which must equal the number of batches
 * expected. Each WhenAPIResponseReceived call issues two batches (audio and image), and each
 * finished batch calls OnAllCompletedDownload once. When the counter reaches zero,
 * WhenCompletedAction stores the node in ContentTreeModel and publishes its navigation signal, and
 * the HUD transaction opened by the caller is ended.
 */
using System;
using System.Collections.Generic;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core;
using Fenremex.Core.Debugging;
using Fenremex.Core.IOC;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.Storage;
using Fenremex.Core.ZeroQ;

using SimpleJson;
using System.Linq;

using UnityEngine;

namespace Fenremex.App.Mission
{
  public class ContentAPIResponseHandler
  {
    private const string TRAINER_GROUP_NODE_TYPE = "TrainerGroup";
    private const string TRAINER_CATEGORY_NODE_TYPE = "TrainerCategory";
    private const string MISSION_TRAINER_NODE_TYPE = "MissionTrainer";

    [Inject]
    Bus bus;

    [Inject]
    ScreenHUD screenHUD;

    [Inject("ContentNavigation")]
    IImageDownloader imageDownloader;

    [Inject("ContentNavigation")]
    IAudioDownloader audioDownloader;

    [Inject]
    TreeNodeManager treeManager;

    [Inject]
    SkinSetData skin_set;

    [Inject]
    ContentTreeModel contentTreeModel;

    /// <summary>
    /// Counts the download batches still pending; two are added for each response the caller
    /// expects to pass in.
    /// </summary>
    int download_counter = 0;

    TreeNode currentNode;
    Action onCompletedCallback;

    private Dictionary<string, string> hrefToKey;

    [Inject]
    public ContentAPIResponseHandler()
    {
      // Maps a node's href_type to the JSON key that holds its item array. An href_type missing
      // from this table makes the indexer in WhenAPIResponseReceived throw KeyNotFoundException.
      this.hrefToKey = new Dictionary<string, string>()
      {
        { "FeaturedMissions", "featured_missions" },
        { "TrainerGroupList", "trainergroups" },
        { "TrainerCategoryList", "trainercategories" },
        { "MissionTrainerList", "mission_trainers" },
        { "MissionItemList", "missions" }
      };
    }

    public void Init(TreeNode currentNode, int download_counter = 0, bool silent = false)
    {
      this.currentNode = currentNode;
      this.download_counter = download_counter;

      // With silent set, WhenCompletedAction is not assigned, so finished downloads end the HUD
      // transaction without publishing a navigation signal.
      if (!silent)
      {
        onCompletedCallback = WhenCompletedAction;
      }
    }    

    public void WhenAPIResponseReceived(TreeNode parent, TreeNode collection, JsonObject res, string href_type)
    {
      var image_urls = new List<string>();
      var audio_urls = new List<string>();

      // this list will be use when a node download the image
      var image_nodes = new List<TreeNode>();
      var audio_nodes = new List<TreeNode>();

      var keyname = this.hrefToKey[href_type];
      var items = (JsonArray) res[keyname];

      // Both targets are cleared before the loop, so they hold only the items from this response.
      // Either target may be null when only one needs filling.
      if (parent != null) parent.Clear();
      if (collection != null) collection.Clear();

      for (var i = 0; i < items.Count; ++i)
      {
        var item = (JsonObject) items[i];
        // The manager either builds a new node or updates an existing one. Nodes flagged as
        // needing media are collected so their assets can be attached when their batch finishes.
        var node = treeManager.CreateOrUpdateNode(item, parent);

        if (node.needImageDownload) {
          image_urls.Add(node.image_url);
          image_nodes.Add(node);
        }

        if (node.needAudioDownload) {
          audio_urls.Add(node.audio_url);
          audio_nodes.Add(node);
        }

        node.skin = this.skin_set.NameToSkin(node.skin_code);

        if (collection != null) collection.Add(node, false);
        if (parent != null) parent.Add(node, true);
      }

      // Both batches are always started, even when a list is empty. Each completion lambda
      // captures its own node list.
      var audioDownloadBatch = new Batch(audio_urls.ToArray(), () => this.OnCompleteAudioDownload(audio_nodes));
      this.audioDownloader.Download(audioDownloadBatch);

      var imageDownloadBatch = new Batch(image_urls.ToArray(), () => this.OnCompleteImageDownload(image_nodes));
      this.imageDownloader.Download(imageDownloadBatch);
    }

    private void OnCompleteAudioDownload(List<TreeNode> nodes) {

      for(var i = 0; i < nodes.Count; ++ i) {
        var node = nodes[i];
        node.audio_url_clip = this.audioDownloader.GetAudioClip( node.audio_url );
      }

      this.OnAllCompletedDownload();
    }

    private void OnCompleteImageDownload(List<TreeNode> nodes) {

      for(var i = 0; i < nodes.Count; ++ i) {
        var node = nodes[i];
        node.image_url_sprite = imageDownloader.GetImage( node.image_url);
      }

      this.OnAllCompletedDownload();
    }

    /// <summary>
    /// Example: StartRootAPI initialises the counter to 4 and passes two responses, which issue
    /// four batches. After the fourth completion the counter reaches 0, and only then do the
    /// callback and EndTransaction run.
    /// </summary>
    private void OnAllCompletedDownload() {
      --download_counter;

      if (download_counter == 0){

        if(onCompletedCallback != null)
        {
          onCompletedCallback();
        }

        // Uses the same transaction id that the navigation manager passes to BeginTransaction.
        screenHUD.EndTransaction("0224c1714ed953fa98527cfc12f6b941");
      }
    }

    /// <summary>
    /// Also called directly when a tapped node already has children. It records the node in the
    /// model slot for its type and publishes the signal that the matching list screen subscribes
    /// to. A null or unrecognised type does nothing.
    /// </summary>
    public void WhenCompletedAction()
    {
      var nodeType = currentNode.type;

      if (nodeType != null)
      {
        if (nodeType == "Root")
        {
          bus.Publish("model://content-tree/root");
          bus.Publish("model://content-tree/featured");
        }
        else if (nodeType == TRAINER_GROUP_NODE_TYPE)
        {
          contentTreeModel.trainer_group = currentNode;
          bus.Publish("model://content-tree/root/subject");
        }
        else if (nodeType == TRAINER_CATEGORY_NODE_TYPE)
        {
          contentTreeModel.trainer_category = currentNode;
          bus.Publish("model://content-tree/root/subject/category");
        }
        else if (nodeType == MISSION_TRAINER_NODE_TYPE)
        {
          contentTreeModel.mission_trainer = currentNode;
          bus.Publish("model://content-tree/root/subject/category/mission-trainer");
        }
      }
    }
  }
}
