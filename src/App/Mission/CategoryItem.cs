/*
 * A tappable mission-tree cell. ApplyModel binds a TreeNode's title, sprite and skin. A tap plays
 * a sound and publishes the node as tapped for the navigation manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using UnityEngine.SceneManagement;
using Fenremex.App.UI;
using Fenremex.Core.Logging;


namespace Fenremex.App.Mission 
{
  public class CategoryItem : MonoBehaviourV2 {
    [InjectComponent( "missionLabel" )]
    Text label;

    public SkinBuilder skin_builder;

    public Image misionImage;
    /// <summary>
    /// Starts as TreeNode.Null, so a tap before ApplyModel still has a node whose fields can be
    /// read.
    /// </summary>
    TreeNode _model = TreeNode.Null;

    #region ZeroQ Callbacks

    /// <summary>
    /// Plays the node's own downloaded clip when it has one, and otherwise the default forward
    /// button effect. It then sends the node to ContentNavigationManager.WhenTreeNodeClicked, which
    /// loads or opens that node.
    /// </summary>
    public void WhenClicked() {

      if(this._model.audio_url_clip == null) {
        this.bus.Publish( "cmd://audio-sfx/play", "sfx://button/forward" );
      } else {
        this.bus.Publish( "cmd://audio-clip/play", this._model.audio_url_clip );
      }

      this.bus.Publish( "cmd://tree-node/tapped", this._model );
    }

    #endregion


    public void ApplyModel(TreeNode model)
    {
      _model = model;
      label.text = _model.title;

      misionImage.sprite = _model.image_url_sprite;
      // Passes the component's own enabled flag as the second argument to ApplySkin.
      skin_builder.ApplySkin(_model.skin, enabled);
      
    }
  }
}
