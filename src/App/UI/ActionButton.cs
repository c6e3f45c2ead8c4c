/*
 * Button view that shows a ButtonModel's text and skin and, when clicked, publishes the model's
 * command plus a sound request on the bus. Enabling or disabling the component re-applies the skin
 * of the last model with the matching enabled flag.
 */
using Fenremex.Core.IOC;
using UnityEngine;
using UnityEngine.UI;

namespace Fenremex.App.UI
{
    public class ActionButton : MonoBehaviourV2
    {
        [InjectComponent("text")]protected Text _text;
        public SkinBuilder skin_builder;
        /// <summary>
        /// Starting from ButtonModel.Null lets OnEnable and OnDisable read a skin before ApplyModel
        /// has run.
        /// </summary>
        private ButtonModel _model = ButtonModel.Null;
        public string audioClipName;
        public void ApplyModel(ButtonModel model)
        {
            _model = model;
			_text.text = model.text;
        
            if (skin_builder != null)
                skin_builder.ApplySkin(model.skin, this.enabled);
        }

        private void OnDisable()
        {
            if (skin_builder != null)
                skin_builder.ApplySkin(_model.skin, false);
        }

        private void OnEnable()
        {
            if (skin_builder != null)
                skin_builder.ApplySkin(_model.skin, true);
        } 

        public void WhenClicked()
        {
            if (_model.IsValid)
                bus.Publish(_model.command, _model.source);
            // The sound request goes out even when the model is not valid; the model's clip name
            // wins unless it is null or empty.
            bus.Publish("cmd://audio-sfx/play", string.IsNullOrEmpty(_model.audioFX_clipName) ? this.audioClipName : _model.audioFX_clipName);
        }
    }
}
