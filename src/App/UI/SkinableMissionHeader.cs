/*
 * Paints one header image with the panel colour of a skin. Awake uses the inspector skin, and
 * ApplySkin uses the skin passed in, falling back to the inspector one when that is null. The
 * enabled flag does not change the result.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fenremex.App.UI
{
    public class SkinableMissionHeader : MonoBehaviour, ISkinable
    {
        SkinModel _skin;

        public  SkinModel skin;
        public  Image img;
        
        void Awake()
        {
            _skin = skin;
            SetDefaultSkin();
        }

        public void ApplySkin(SkinModel model, bool enabled)
        {
            _skin = (model != null) ? model : this.skin;
            SetDefaultSkin();
        }

        void SetDefaultSkin() 
        {
            // apply skin of normal color
            img.color = _skin.panel;
        }
    }
}
