/*
 * Mission tile component with two fill modes: ApplyModelPanel for large featured panels and
 * ApplyModelListItem for list rows. Both store the model and set the label, sprite, skin, status
 * icon and progress bar. WhenClicked then plays the model's audio clip, or a default sound when
 * none is cached, and publishes the model on the bus. Panel mode also starts a coroutine that,
 * once layout has run, sizes the mission image as a square that fits the space under the label.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core.IOC;
using Fenremex.Core.ZeroQ;
using Fenremex.App.UI;
using UnityEngine.EventSystems;
using System.Collections;
using Fenremex.Core;

namespace Fenremex.App.Mission
{
	public class MissionItem : MonoBehaviourV2 
	{
        [InjectComponent("missionLabel")]
		private Text label;

        [InjectComponent("progressBar")]
		private ProgressBar progressBar;

        [InjectComponent("missionStatusIcon")]
		private MissionStatusIcon statusImage;

        [Inject]
        private ITimelineManager timeline;

        public SkinBuilder skin_builder;
        public Image misionImage;
        public LayoutElement missionImageLayoutElement;
        public RectTransform layoutGroupRectTransform;
        public HorizontalOrVerticalLayoutGroup layoutGroup;

        /// <summary>
        /// Set only by ApplyModelListItem; when null or empty, WhenClicked publishes on the default
        /// tapped topic.
        /// </summary>
        private string overrideCommand;

        /// <summary>
        /// Starts as the shared Null model, so a click before any ApplyModel call publishes that
        /// placeholder instead of null.
        /// </summary>
        private MissionItemModel _model = MissionItemModel.Null;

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
            string command = !string.IsNullOrEmpty(overrideCommand) ? overrideCommand : "cmd://mission-item/tapped";
            bus.Publish(command, (object)_model);
        }

        public void ApplyModelPanel(MissionItemModel model)
        {
            _model = model;

            label.verticalOverflow = VerticalWrapMode.Overflow;

            label.text = string.Format("{0}\n{1}", _model.title, _model.level_title);

            misionImage.sprite = _model.image_url_sprite;
            // The second argument is this behaviour's own enabled flag.
            skin_builder.ApplySkin(_model.skin, enabled);
            statusImage.ApplyModel_PlayAndCompleted(_model);
            progressBar.ApplyModel(_model.progress);

            // The icon's active state, set by the call above, decides the layout: an active icon
            // shows its container and hides the progress bar, otherwise only the container is
            // hidden.
            if (statusImage.gameObject.activeSelf)
            {
                statusImage.transform.parent.gameObject.SetActive(true);
                progressBar.gameObject.SetActive(false);
            }
            else
            {
                statusImage.transform.parent.gameObject.SetActive(false);
            }

            StartCoroutine(RecalculateImage());
        }

        private IEnumerator RecalculateImage()
        {
            // Waits until the end of the frame so the label and group sizes reflect the new text
            // before measuring.
            yield return new WaitForEndOfFrame();

            var layoutGroupSpacing = layoutGroup.spacing;
            var layoutGroupMargin = layoutGroup.padding.left + (layoutGroup.padding.right);

            // Side of the square image: group height minus label height and spacing, capped by
            // group width minus horizontal padding. Example: a 700x940 group with a 120 label, 20
            // spacing and 40 padding gives 800, which is capped to 660.
            var computedDimension = layoutGroupRectTransform.sizeDelta.y - label.rectTransform.sizeDelta.y - layoutGroupSpacing;

            if ((computedDimension) > (layoutGroupRectTransform.sizeDelta.x - layoutGroupMargin))
            {
                computedDimension = (layoutGroupRectTransform.sizeDelta.x - layoutGroupMargin);
            }

            missionImageLayoutElement.minWidth = computedDimension;
            missionImageLayoutElement.minHeight = computedDimension;
            missionImageLayoutElement.preferredWidth = computedDimension;
            missionImageLayoutElement.preferredHeight = computedDimension;
      
        }


        public void ApplyModelListItem(MissionItemModel model, string overrideCommand=null)
        {
            this.overrideCommand = overrideCommand;

            _model = model;
            label.text = _model.level_title;
            misionImage.sprite = _model.image_url_sprite;
            skin_builder.ApplySkin(_model.skin, enabled);
            statusImage.ApplyModel(_model);
            progressBar.ApplyModel(_model.progress);

            progressBar.transform.parent.gameObject.SetActive(_model.progress.enabled); // For mission lists, only show progressbar if the flag is card.progress, which is "enabled"
        }
    }
}
