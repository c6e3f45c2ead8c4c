/*
 * Renders one level of the content tree as a header, a background colour and a list of
 * CategoryItem cells. Each screen instance is set by whoAmI to answer either the subject signal or
 * the category signal. ContentAPIResponseHandler publishes both signals after it stores the
 * matching node in ContentTreeModel, so ApplyModel always reads a node whose children and sprites
 * are already loaded.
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

namespace Fenremex.App.Mission
{
  public class CategoryListScreen : MonoBehaviourV2
  {
    /// <summary>
    /// Chooses which navigation signal a screen instance renders: Subject shows trainer_group, and
    /// Category shows trainer_category.
    /// </summary>
    public enum ListType { Subject, Category }

    public Image background;

    [InjectComponent("HeaderText")]
    Text   header;

    [InjectComponent("MissionItemsListBuilder")]
    ListBuilder missionItemsListBuilder;

    [Inject]
    ContentTreeModel model;

    public CategoryListScreen.ListType whoAmI;

    #region MonoBehaviourV2

    protected override void AfterAwake()
    {       
      header.alignment = TextAnchor.MiddleCenter;
    }

    #endregion


    #region ZeroQ Callbacks

    [Subscribe("model://content-tree/root/subject")]
    public void OnTrainerCategoryListNavigation()
    {
      // The music switch is published by every instance that receives the subject signal, whatever
      // its whoAmI value.
      bus.Publish("cmd://music/switch", new AudioSwitchModel() { nextClipName = "sfx://music/bossanova", currentClipName = "sfx://music/menu", time = 4f });

      if (this.whoAmI == ListType.Subject){
        ApplyModel(model.trainer_group);
      }
    }

    [Subscribe("model://content-tree/root/subject/category")]
    public void OnMissionTrainerListNavigation()
    {
      if (this.whoAmI == ListType.Category){
        ApplyModel(model.trainer_category);
      }      
    }

    #endregion

    public void ApplyModel(TreeNode model)
    {
      // Fill in the header
      header.text = model.title;

      // Make enough items
      var children = model.children;
      // Ensure runs before the loop so that Resolve(i) has a cell for every index from 0 to
      // Count-1. This method expects children to be non-null.
      missionItemsListBuilder.Ensure(children.Count);

      // Apply skin to the panel
      background.color = model.skin.panel;

      // Fill each cell
      for(var i = 0; i < children.Count; ++i)
      {
        var child = children[i];
        var item = missionItemsListBuilder.Resolve<CategoryItem>(i);
        item.ApplyModel(child);
      }
    }
  }
}
