/*
 * Subject tile. It shows a node's title and image. On click it plays the node's audio clip, or a
 * default forward sound when none is cached, then publishes the node on the tree-node tapped
 * topic.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.Mission;

namespace Fenremex.App.StudentHome { 
	public class SubjectItemPanel : MonoBehaviourV2 
	{
		[InjectComponent("subjectLabel")]
		private Text label;

		public Image subjectImage;

        /// <summary>
        /// Until ApplyModel runs, clicks publish the shared TreeNode.Null placeholder.
        /// </summary>
        private TreeNode _model = TreeNode.Null;

        protected override void AfterAwake()
        {
            label.alignment = TextAnchor.MiddleCenter;
        }

        public void WhenClicked()
        {
            if (_model.audio_url_clip == null)
                bus.Publish("cmd://audio-sfx/play", "sfx://button/forward");
            else
                bus.Publish("cmd://audio-clip/play", _model.audio_url_clip);
            bus.Publish ("cmd://tree-node/tapped", _model);
		}

		public void ApplyModel(TreeNode model)
        {
            _model = model;

            // The title auto-sizes between 40 and 60, wrapping horizontally and overflowing
            // vertically.
            label.resizeTextForBestFit = true;
            label.resizeTextMaxSize = 60;
            label.resizeTextMinSize = 40;
            label.horizontalOverflow = HorizontalWrapMode.Wrap;
            label.verticalOverflow = VerticalWrapMode.Overflow;

            label.text = _model.title;
            subjectImage.sprite = _model.image_url_sprite;
        }
	}
}
