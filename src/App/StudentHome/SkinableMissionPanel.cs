/*
 * Skinnable panel that tints one Image from a SkinModel: the normal state uses the skin's button
 * color and SetDownSkin uses its button_down color. The inspector skin is applied on Awake and is
 * the fallback whenever ApplySkin receives null; if both are null, reading the color throws.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.JuicyLib;
using Fenremex.App.Mission;
using Fenremex.App.UI;

namespace Fenremex.App.StudentHome
{
    public class SkinableMissionPanel :
        MonoBehaviour, ISkinable
    {
        public SkinModel skin;
        public Image img;

        private SkinModel _skin;

        private void Awake()
        {
            ApplySkin(skin, true);
        }

        public void ApplySkin(SkinModel model, bool enabled)
        {
            _skin = model == null ? skin : model;
            SetDefaultSkin();
        }

        private void SetDefaultSkin()
        {
            img.color = _skin.button;
        }

        public void SetDownSkin()
        {
            img.color = _skin.button_down;
        }
    }
}
