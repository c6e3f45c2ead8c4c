/*
 * Renders the children of ContentTreeModel.mission_trainer as a list of MissionItem cells when the
 * mission-trainer navigation signal arrives. The handler publishes that signal only after it has
 * stored the node and its media have finished loading.
 */
using UnityEngine;
using Fenremex.Core.IOC;
using Fenremex.App.UI;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using Fenremex.Core.Network;
using Fenremex.Core.IOC.Builder;
using Fenremex.Core;
using Fenremex.Core.ZeroQ;
using Fenremex.App;

namespace Fenremex.App.Mission {
  public class MissionsListScreen : MonoBehaviourV2 {

    public Image background;
    [InjectComponent( "HeaderText" )]
    Text header;

    [InjectComponent( "MissionItemsListBuilder" )]
    ListBuilder missionItemsListBuilder;

    [Inject]
    ContentTreeModel model;
    #region MonoBehaviourV2

    protected override void AfterAwake() {

      header.alignment = TextAnchor.MiddleCenter;
    }

    #endregion


    #region ZeroQ Callbacks

    [Subscribe( "model://content-tree/root/subject/category/mission-trainer" )]
    public void OnMissionItemListNavigation() {

      bus.Publish( "cmd://music/switch", new AudioSwitchModel() { nextClipName = "sfx://music/bossanova", currentClipName = "sfx://music/menu", time = 4f } );

      header.text = model.mission_trainer.title;
      var children = model.mission_trainer.children;
      // Creates enough cells before the loop resolves them by index.
      missionItemsListBuilder.Ensure( children.Count );

      background.color = model.mission_trainer.skin.panel;

      for(var i = 0; i < children.Count; ++i) {

        // Every child of a mission trainer is expected to be a MissionItemModel; any other node
        // type makes this cast throw.
        var child = (MissionItemModel) children[i];
        var item = missionItemsListBuilder.Resolve<MissionItem>( i );

        item.ApplyModelListItem( child );
      }
    }
    #endregion
  }
}
