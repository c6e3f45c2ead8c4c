/*
 * Singleton that drives navigation through the content tree. Bus signals (user or grade change,
 * node taps, mission changes) trigger API GETs. For each GET it creates a
 * ContentAPIResponseHandler, calls Init with the number of expected download batches, and opens a
 * HUD transaction that the handler later closes. It also holds ContentTreeModel's root and
 * featured_missions nodes, and publishes the availability of the special featured panels.
 */
using System;
using System.Collections.Generic;
using Fenremex.App.UI;
using Fenremex.App.User;
using Fenremex.Core;
using Fenremex.Core.IOC;
using Fenremex.Core.IOC.Inspectable;
using Fenremex.Core.Logging;
using Fenremex.Core.Network;
using Fenremex.Core.Storage;
using Fenremex.Core.ZeroQ;
using UnityEngine;

using SimpleJson;

namespace Fenremex.App.Mission
{
  [Singleton]
  public class ContentNavigationManager
  {
    /// <summary>
    /// Number of download batches produced by one API response: one for audio and one for images.
    /// </summary>
    private const int DOWNLOAD_AMOUNT = 2;

    SmartLogger logger;
    Bus bus;        
    ScreenHUD screenHUD;
    IApiService apiService;
    TreeNodeManager treeManager;
    ContentTreeModel contentTreeModel;

    TreeNode featuredMissionsNode;

    Action onCompletedCallback;

    [Inject]
    Core.IOC.Lazy<ContentAPIResponseHandler> responseHandler;

    Dictionary<string, string> specialFeaturedMissionsSignalsDict;

    [Inject]
    public ContentNavigationManager(
      Bus bus,
      [Inject("SafestOAuth2")] IApiService apiService,
      ScreenHUD screenHUD,
      TreeNodeManager treeManager,
      ContentTreeModel contentTreeModel
    )
    {
      logger = SmartLogger.GetLogger<ContentNavigationManager>();

      // Maps optional top-level JSON keys of the root response to the signals consumed by the
      // featured panel controllers.
      this.specialFeaturedMissionsSignalsDict = new Dictionary<string, string>() {
        { "splash_battle", "model://splash-battle/featured" },
        { "live_battle", "model://big-live-battle/featured" },
        { "gift_shop", "model://goodie-shop/featured" }
      };

      this.bus = bus;
      this.apiService = apiService;
      this.screenHUD = screenHUD;
      this.treeManager = treeManager;
      this.contentTreeModel = contentTreeModel;

      featuredMissionsNode = new TreeNode();

      contentTreeModel.root = treeManager.Root;
      contentTreeModel.featured_missions = featuredMissionsNode;

      // Refactory: the request has to be execute after inversion-of-control
      // complete all injections.
      bus.DelayedRegister(this);
    }

    [Subscribe("model://current/user/changed")]
    public void WhenCurrentUserChanged(BaseUser user)
    {
      // Loads content only for ChildUser accounts; other user types are ignored.
      if (!(user is ChildUser)) return;

      StartRootAPI();
    }

    [Subscribe("cmd://current/user/grade/changed")]
    public void WhenGradeChanged()
    {
      StartRootAPI();
    }

    /// <summary>
    /// Clears the tree and reloads it from the root endpoint. The handler is initialised with 2 × 2
    /// = 4 because one response is fed twice, once for the trainer groups and once for the featured
    /// missions, and each feed issues two batches.
    /// </summary>
    private void StartRootAPI()
    {
      this.treeManager.Clear();

      var handler = this.responseHandler.Create();
      handler.Init(this.treeManager.Root, DOWNLOAD_AMOUNT * 2);

      this.screenHUD.BeginTransaction("0224c1714ed953fa98527cfc12f6b941");

      this.apiService.GET("/v2/unitab", (jsonRes) =>
      {
        // HACK: the root content tree is a copy of the first node of the trainer_group.
        var tgList = (JsonArray)jsonRes["trainergroups"];
        var nodeJonObj = (JsonObject)tgList[0];

        // Must run before the responses are fed in, because the root path is derived from the
        // first trainer group.
        this.treeManager.FixRootNodePath(nodeJonObj);
        CheckSpecialFeaturedMissionsAvailability(jsonRes);

        handler.WhenAPIResponseReceived(this.contentTreeModel.root, null, jsonRes, "TrainerGroupList");
        handler.WhenAPIResponseReceived(null, this.contentTreeModel.featured_missions, jsonRes, "FeaturedMissions");
      });
    }

    /// <summary>
    /// Publishes every special signal on each root load, with null when the key is absent, so the
    /// panels can hide themselves.
    /// </summary>
    private void CheckSpecialFeaturedMissionsAvailability(JsonObject jsonRes)
    {
      foreach(var pair in specialFeaturedMissionsSignalsDict)
      {
        object jsonObj = null;

        jsonRes.TryGetValue(pair.Key, out jsonObj);

        bus.Publish(pair.Value, jsonObj);
      }
    }

    [Subscribe("cmd://tree-node/tapped")]
    public void WhenTreeNodeClicked(TreeNode node)
    {
      var handler = this.responseHandler.Create();
      handler.Init(node, DOWNLOAD_AMOUNT);

      // A node without children has not been fetched yet, so it is loaded from its href. Otherwise
      // the handler navigates at once and the counter set by Init is never used.
      if (node.children == null)
      {
        this.screenHUD.BeginTransaction("0224c1714ed953fa98527cfc12f6b941");

        this.apiService.GET(node.href, (jsonRes) =>
        {
          handler.WhenAPIResponseReceived(node, null, jsonRes, node.href_type);
        });
      }
      else
      {
        handler.WhenCompletedAction();
      }
    }

    [Subscribe("cmd://mission-item/locked-suggested/tapped")]
    public void WhenLockedSuggestedItemClicked(MissionItemModel missionItemed)
    {
      this.screenHUD.isInBackgroundMode = false;
    }

    [Subscribe("cmd://mission-item/tapped")]
    public void WhenMissionItemClicked(MissionItemModel missionItem)
    {
      this.contentTreeModel.mission = missionItem;
      this.bus.Publish("model://current/mission", missionItem);
    }

    /// <summary>
    /// Reloads only the featured missions. The handler is bound to Root, so when its two batches
    /// finish it republishes the root and featured signals.
    /// </summary>
    [Subscribe("cmd://mission-item/state/changed")]
    public void WhenMissionItemStateChanged(TreeNode node)
    {
      var handler = this.responseHandler.Create();
      handler.Init(this.treeManager.Root, DOWNLOAD_AMOUNT);

      this.screenHUD.BeginTransaction("0224c1714ed953fa98527cfc12f6b941");

      this.apiService.GET("/v2/unitab", (jsonRes) =>
      {
        handler.WhenAPIResponseReceived(null, this.contentTreeModel.featured_missions, jsonRes, "FeaturedMissions");
      });
    }

    /// <summary>
    /// Walks up from the mission towards the root, re-pointing each model slot and setting each
    /// ancestor's href_type so a later fetch reads the right JSON key. Example: mission → trainer
    /// (distance 3) → category (2) → group (1), and the loop stops at the group because its parent
    /// is root. Reaching an ancestor that is already in its slot breaks the walk. Any ancestor
    /// without children is fetched silently, which fills it without navigating.
    /// </summary>
    [Subscribe("model://current/mission/changed")]
    public void WhenMissionChanged(MissionItemModel node)
    {
      var distance = 4;
      this.contentTreeModel.mission = node;

      // This cast expects MissionItemModel to be assignable to TreeNode.
      var current = (TreeNode)node;
      while (current.parent != this.contentTreeModel.root)
      {
        var parent = current.parent;
        distance--;
        current = parent;

        if (distance == 3)
        {
          parent.href_type = "MissionItemList";
          if (this.contentTreeModel.mission_trainer == parent) break;
          this.contentTreeModel.mission_trainer = parent;
        }
        if (distance == 2)
        {
          parent.href_type = "MissionTrainerList";
          if (this.contentTreeModel.trainer_category == parent) break;
          this.contentTreeModel.trainer_category = parent;
        }
        if (distance == 1)
        {
          parent.href_type = "TrainerCategoryList";
          if (this.contentTreeModel.trainer_group == parent) break;
          this.contentTreeModel.trainer_group = parent;
        }
        if (parent.children != null) continue;

        this.logger.Debug("fixing the parent {0}", parent.href);

        var handler = this.responseHandler.Create();
        handler.Init(parent, DOWNLOAD_AMOUNT, silent: true);

        this.screenHUD.BeginTransaction("0224c1714ed953fa98527cfc12f6b941");

        this.apiService.GET(parent.href, (jsonRes) =>
        {
          handler.WhenAPIResponseReceived(parent, null, jsonRes, parent.href_type);
        });
      }
    }
  }
}
