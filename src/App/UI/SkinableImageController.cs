/*
 * Colours an Image from a SkinModel, using the inspector skin when none is given and switching
 * between the normal, pressed and disabled colours.
 */
using UnityEngine;
using UnityEngine.UI;
using Fenremex.Core;
using Fenremex.App.UI.Control;

namespace Fenremex.App.UI
{
    public class SkinableImageController : MonoBehaviour, ISkinable{
        private SkinModel _skin;
        public SkinModel skin;
        public Image img;

        /// <summary>
        /// Copies the inspector skin into the working skin and applies its normal colour.
        /// </summary>
        private void Awake() {
            _skin = skin;
            SetDefaultSkin();
        }

        public void ApplySkin(SkinModel model, bool enabled){
            // A null model falls back to the inspector skin rather than clearing it.
            _skin = (model == null) ? skin : model;
            if (enabled){
                SetDefaultSkin();
            }else{
                SetDisabledSkin();
            }
		}

	    public void SetDownSkin()
	    {
	        // No null check, so a skin must be set before this runs.
	        img.color = _skin.button_down;
	    }

	    public void SetDisabledSkin()
	    {
            img.color = _skin.button_disabled;
	    }

	    public void SetDefaultSkin()
	    {
            // Leaves the colour unchanged when no skin is set.
            if(_skin != null){
                img.color = _skin.button;
            }
	    }
	}
}
