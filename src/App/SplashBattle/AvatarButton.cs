/*
 * An avatar button that shows a sprite and keeps a button model. ApplyModel sets both, and
 * SetSelected toggles the border. WhenClicked publishes the model's command and then requests a
 * sound effect.
 */
using UnityEngine;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.Logging;
using Fenremex.Core.IOC;
using SimpleJson;
using UnityEngine.UI;
using Fenremex.App.UI;
using Fenremex.App.User;

namespace Fenremex.App.SplashBattle
{
    public class AvatarButton : MonoBehaviourV2
    {
        //we need to know what to play as a Sound FX, if the model doesn't have clipName
        public string audioClipName;

        [InjectComponent("userAvatar")]
        private UserAvatar _userAvatar;

        private ButtonModel _model;

        public Image _border;


        public void SetSelected(bool selected)
        {
            _border.enabled = selected;
        }

        public void ApplyModel(UserAvatarModel model)
        {
            _userAvatar.ApplyModel(model.sprite);
            _model = model.buttonModel;
        }

        public void WhenClicked()
        {
            // With no model applied yet, a click publishes nothing, not even the sound.
            if (_model == null)
                return;

            // An invalid model only skips its command; the sound request below is still published.
            if (_model.IsValid)
            {
                bus.Publish(_model.command, _model.source);

            }

            // The model's clip name is used when present; the audioClipName field is the fallback
            // when it is null or empty.
            bus.Publish("cmd://audio-sfx/play", (!string.IsNullOrEmpty(_model.audioFX_clipName)) ? _model.audioFX_clipName : audioClipName);
        }
    }
}
