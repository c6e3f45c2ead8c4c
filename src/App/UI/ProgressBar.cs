/*
 * Shows progress by setting the bar's anchorMax.x to the model's progress, so progress is a 0..1
 * fraction of the track's width; 0.25 fills a quarter. The model also carries a visibility flag
 * and an optional skin whose track and bar colors are applied when present.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    public class ProgressBar : MonoBehaviour
    {
        public Image track;
        public Image bar;
        public RectTransform barRect;

        /// <summary>
        /// Until a model is applied, the bar holds the shared disabled Null model.
        /// </summary>
        ProgressBarModel _model = ProgressBarModel.Null;

        public void ApplySkin(SkinModel skin)
        {
            if (skin != null)
            {
                track.color = skin.track;
                bar.color = skin.bar;
            }
        }


        public void ApplyModel(ProgressBarModel model)
        {
            ApplyModel_ProgressOnly(model);
            ApplySkin(model.skin);
        }

        /// <summary>
        /// This variant never touches the GameObject's active state, so even the disabled Null
        /// model leaves the bar showing.
        /// </summary>
        public void ApplyModel_AlwaysVisible(ProgressBarModel model)
        {
            _model = model;
            barRect.anchorMax = new Vector2(model.progress, 1f);
            ApplySkin(model.skin);
        }

        /// <summary>
        /// This sets visibility from model.enabled but leaves the colors alone.
        /// </summary>
        public void ApplyModel_ProgressOnly(ProgressBarModel model)
        {
            _model = model;
            gameObject.SetActive(_model.enabled);
            barRect.anchorMax = new Vector2(model.progress, 1f);
        }

    }

    [System.Serializable]
    public class ProgressBarModel
    {
        private ProgressBarModel(bool enabled)
        {
            this.enabled = enabled;
        }

        public ProgressBarModel() { enabled = true; }

        public ProgressBarModel(float progress, SkinModel skin)
        {
            this.progress = progress;
            this.skin = skin;
            enabled = true;
        }

        /// <summary>
        /// Only the private constructor can yield enabled = false; every public constructor sets it
        /// to true.
        /// </summary>
        public static ProgressBarModel Null = new ProgressBarModel(false);
        public bool enabled { get; private set; }

        public SkinModel skin;
        public float progress;
    }
}
