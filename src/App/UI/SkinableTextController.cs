/*
 * Colors a Text from a SkinModel according to button state: default, down or disabled. ApplySkin
 * picks the given model, or the inspector skin when none is given, and then applies the default or
 * disabled color.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    /// <summary>
    /// Skinnable
    /// </summary>
    public class SkinableTextController : MonoBehaviour, ISkinable
    {
        /// <summary>
        /// Active skin. Every Set method leaves the color unchanged while it is null, which holds
        /// until ApplySkin runs.
        /// </summary>
        private SkinModel _skin;
        public SkinModel skin;
        public Text text;

        private void Start()
        {
            SetDefaultSkin();
        }

        public void ApplySkin(SkinModel model, bool enabled)
        {
            _skin = model != null ? model : skin;
            if (enabled)
                SetDefaultSkin();
            else
                SetDisabledSkin();
        }

        public void SetDownSkin()
        {
            if (_skin != null)
            {
                text.color = _skin.button_down_text;
            }
        }

        public void SetDefaultSkin()
        {
            if (_skin != null)
            {
                text.color = _skin.button_text;
            }
        }

        public void SetDisabledSkin()
        {
            if (_skin != null)
            {
                text.color = _skin.button_disabled_text;
            }
        }
    }
}
